// Stand-in for SharePoint 2010: a web part page with SharePoint's tool pane and a personalization store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.WebPartPages
{
    /// <summary>
    /// A page whose web parts keep their personalized properties and are edited in a tool pane:
    /// the query string ?edit={web part ID} opens the tool pane for that web part.
    /// </summary>
    public class WebPartPage : Page
    {
        /// <summary>
        /// The personalization store: a line {web part ID}.{property}={value} for each kept property.
        /// </summary>
        private const string StorePath = "~/App_Data/personalization.txt";

        /// <summary>
        /// The web part that the tool pane edits, or null outside edit mode.
        /// </summary>
        private WebPart webPartToEdit;

        /// <summary>
        /// The editor parts that the tool pane shows.
        /// </summary>
        private List<EditorPart> editorParts = new List<EditorPart>();

        /// <summary>
        /// Applies the stored properties to the web parts of the zones, before they create their child controls,
        /// and opens the tool pane in edit mode.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Values come from a text file here, whereas SharePoint keeps personalization in its
            // content database.
            Dictionary<string, string> store = this.ReadStore();
            foreach (WebPart webPart in FindWebParts(this))
            {
                foreach (PropertyInfo property in PersonalizableProperties(webPart))
                {
                    string value;
                    if (store.TryGetValue(webPart.ID + "." + property.Name, out value))
                    {
                        property.SetValue(webPart, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value), null);
                    }
                }

                if (webPart.ID == this.Request.QueryString["edit"])
                {
                    this.webPartToEdit = webPart;
                }
            }

            if (this.webPartToEdit != null)
            {
                this.CreateToolPane();
            }
        }

        /// <summary>
        /// Defines ShowToolPane2Wrapper, which the web parts' Edit links call.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // SharePoint defines ShowToolPane2Wrapper itself; this one only reloads the page with
            // ?edit={id}.
            this.ClientScript.RegisterClientScriptBlock(typeof(WebPartPage), "ShowToolPane2Wrapper", "function ShowToolPane2Wrapper(mode, source, id) { window.location.search = '?edit=' + encodeURIComponent(id); }", true);
            base.OnPreRender(e);
        }

        /// <summary>
        /// Finds the web parts below a control.
        /// </summary>
        /// <param name="control">The control to search.</param>
        /// <returns>The web parts in page order.</returns>
        private static IEnumerable<WebPart> FindWebParts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is WebPart)
                {
                    yield return (WebPart)child;
                }
                else
                {
                    foreach (WebPart webPart in FindWebParts(child))
                    {
                        yield return webPart;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the [Personalizable] properties that the web part's own class declares.
        /// </summary>
        /// <param name="webPart">The web part.</param>
        /// <returns>The properties.</returns>
        private static IEnumerable<PropertyInfo> PersonalizableProperties(WebPart webPart)
        {
            // Only properties declared by the part's own class are kept, so inherited ones such as
            // Title are not, whereas SharePoint keeps those too.
            foreach (PropertyInfo property in webPart.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.IsDefined(typeof(PersonalizableAttribute), true))
                {
                    yield return property;
                }
            }
        }

        /// <summary>
        /// Reads the personalization store.
        /// </summary>
        /// <returns>The stored values by {web part ID}.{property}.</returns>
        private Dictionary<string, string> ReadStore()
        {
            Dictionary<string, string> store = new Dictionary<string, string>();
            string path = this.Server.MapPath(StorePath);
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int separator = line.IndexOf('=');
                    store[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }

            return store;
        }

        /// <summary>
        /// Shows the web part's editor parts, each under its title, with OK and Cancel.
        /// </summary>
        private void CreateToolPane()
        {
            Panel toolPane = new Panel();
            toolPane.ID = "MSOTlPn_ToolPane";
            toolPane.CssClass = "ms-ToolPaneOuter";
            this.Form.Controls.Add(toolPane);
            toolPane.Controls.Add(new LiteralControl("<h2>" + HttpUtility.HtmlEncode(this.webPartToEdit.Title) + "</h2>"));

            // Mono's WebPart has no CreateEditorParts, nor EditorPart a setter for WebPartToEdit or its zone.
            EditorPartCollection parts = (EditorPartCollection)this.webPartToEdit.GetType().GetMethod("CreateEditorParts").Invoke(this.webPartToEdit, null);
            foreach (EditorPart part in parts)
            {
                typeof(EditorPart).GetField("webPartToEdit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, this.webPartToEdit);
                typeof(EditorPart).GetField("zone", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, toolPane);
                toolPane.Controls.Add(new LiteralControl("<h3 class=\"ms-TPHeader\">" + HttpUtility.HtmlEncode(part.Title) + "</h3>"));
                toolPane.Controls.Add(part);
                this.editorParts.Add(part);
            }

            Button ok = new Button();
            ok.ID = "MSOTlPn_OK";
            ok.Text = "OK";
            ok.Click += this.ToolPaneOK;
            toolPane.Controls.Add(ok);

            Button cancel = new Button();
            cancel.ID = "MSOTlPn_Cancel";
            cancel.Text = "Cancel";
            cancel.Click += this.ToolPaneCancel;
            toolPane.Controls.Add(cancel);
        }

        /// <summary>
        /// Applies the editor parts' changes, keeps the web part's properties in the store and leaves edit mode.
        /// </summary>
        /// <param name="sender">The OK button.</param>
        /// <param name="e">The event arguments.</param>
        private void ToolPaneOK(object sender, EventArgs e)
        {
            foreach (EditorPart part in this.editorParts)
            {
                part.ApplyChanges();
            }

            Dictionary<string, string> store = this.ReadStore();
            foreach (PropertyInfo property in PersonalizableProperties(this.webPartToEdit))
            {
                store[this.webPartToEdit.ID + "." + property.Name] = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(this.webPartToEdit, null));
            }

            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> value in store)
            {
                lines.Add(value.Key + "=" + value.Value);
            }

            string path = this.Server.MapPath(StorePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            this.ToolPaneCancel(sender, e);
        }

        /// <summary>
        /// Leaves edit mode.
        /// </summary>
        /// <param name="sender">The Cancel button.</param>
        /// <param name="e">The event arguments.</param>
        private void ToolPaneCancel(object sender, EventArgs e)
        {
            this.Response.Redirect(this.Request.Path);
        }
    }
}

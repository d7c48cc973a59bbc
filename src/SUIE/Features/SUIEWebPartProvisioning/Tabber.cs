using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SUIE
{
    /// <summary>
    /// Allows a number of WebParts contained in a single ASPX page to generate a web page that displays the hosted web part within a tabbed interface.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class Tabber : WebPart
    {

        /// <summary>
        /// Holds the edit link, the settings and the start-up script; it is rebuilt each time
        /// CreateChildControls runs.
        /// </summary>
        private HtmlGenericControl _divTabContent;

        /// <summary>
        /// Gets or sets a value indicating whether the tab menu is displayed
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool TabsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the tabs are horizontal or vertical
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValueAttribute(TabOrientationEnum.horizontal)]
        public TabOrientationEnum TabOrientation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the theme to use for the tab menu
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue("ui-lightness")]
        public string TabTheme { get; set; }

        /// <summary>
        /// Creates the Web Part controls hierarchy.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Ensure that the Tabber is visible
            Hidden = false;

            // set Web Part Chrome. Can be None, BorderOnly or TitleAndBorder
            this.ChromeType = PartChromeType.Default;

            // Set a css class based on ID of this instance of the WebPart
            this.CssClass = "SUIETabber SUIETabber-" + this.ID;

            // Settings go to the client side as text in hidden divs, each named by its second
            // class. TabsEnabled renders as "True" or "False".
            _divTabContent = new HtmlGenericControl("div");
            _divTabContent.ID = "SUIETabContent";

            // The Edit link.
            _divTabContent.InnerHtml = "<a href=\"javascript:ShowToolPane2Wrapper('Edit',this,'" + this.ID + "')\">Edit</a> this Web Part to configure tabs.";

            // Add the manually controlled parameters
            _divTabContent.InnerHtml += "<div class='SUIEHidden SUIETabberEnabled'>" + this.TabsEnabled.ToString() + "</div>";
            // An enum concatenates as its name, for example "horizontal".
            _divTabContent.InnerHtml += "<div class='SUIEHidden SUIETabberOrientation'>" + this.TabOrientation + "</div>";
            // A null theme gives an empty div, since concatenation treats null as empty.
            _divTabContent.InnerHtml += "<div class='SUIEHidden SUIETabberTheme'>" + this.TabTheme + "</div>";

            // The Javascript to initialise the tab manupulation
            _divTabContent.InnerHtml += "<script type=\"text/javascript\">$(document).ready(function () { $('.SUIETabber-" + this.ID + "').SUIETabber(); }); </script>";

            // The script in this div finds the part by the class .SUIETabber-{ID}, so this.ID must
            // be set and usable in a CSS selector.
            this.Controls.Add(_divTabContent);
        }

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // This is the same href as the Accordion's base sheet. AddCss compares hrefs, not ids,
            // so a page with both parts gets one link.
            AddCss("SUIETabberjQueryUI", "/_layouts/SUIE/css/jquery-ui/smoothness/jquery-ui-1.8.16.custom.css");
            // Added after the base sheet so that the theme overrides it where both match.
            AddCss("SUIETabberTheme-" + this.ID, "/_layouts/SUIE/css/jquery-ui/" + this.TabTheme + "/jquery-ui-1.8.16.custom.css");
            AddCss("SUIETabberBaseStyles", "/_layouts/SUIE/css/Tabber.css");

            // Shared with Accordion under typeof(WebPart), so jQuery and jQuery UI are emitted
            // once per page, in this order, ahead of Tabber.js.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(WebPart), "jquery-1.6.2.min.js"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(WebPart), "jquery-1.6.2.min.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/jquery-1.6.2.min.js\" ></script>");
            }

            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(WebPart), "jquery-ui-1.8.16.custom.min.js"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(WebPart), "jquery-ui-1.8.16.custom.min.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/jquery-ui-1.8.16.custom.min.js\" ></script>");
            }

            // This is keyed by this type, so any number of Tabbers emit Tabber.js once.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "Tabber.js"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Tabber.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/Tabber.js\" ></script>");
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Adds a stylesheet to the page header
        /// </summary>
        /// <param name="id">The id of the stylesheet</param>
        /// <param name="href">The path of the stylesheet</param>
        private void AddCss(string id, string href)
        {
            // Page.Header is null unless the head element has runat="server".
            HtmlHead head = this.Page.Header;
            HtmlLink css = new HtmlLink();
            css.Attributes.Add("id", id);
            css.Attributes.Add("href", href);
            css.Attributes.Add("type", "text/css");
            css.Attributes.Add("rel", "stylesheet");

            bool found = false;
            foreach (Control control in head.Controls)
            {
                if (control is HtmlLink)
                {
                    HtmlLink link = control as HtmlLink;
                    // An exact href match decides; the id is not compared.
                    if (link.Href == href)
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (!found)
            {
                head.Controls.Add(css);
            }
        }

        /// <summary>
        /// Saves changes made through the tool pane to the personalization store.
        /// </summary>
        public void SaveChanges()
        {
            // Marks shared personalization dirty so that the current property values are saved.
            this.SetPersonalizationDirty();
        }

        /// <summary>
        /// Returns the custom ToolPart that was overridden by this WebPart.
        /// </summary>
        /// <returns>A collection of editor parts to hand over to the ASP.NET personalization infrastructure.</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Return a TabConfigurationEditorPart.
            TabConfigurationEditorPart tabConfigurationEditorPart = new TabConfigurationEditorPart();
            // Prefixing the part's ID keeps editor part IDs unique across several Tabbers on one
            // page.
            tabConfigurationEditorPart.ID = this.ID + "_SUIETabConfigurationEditorPart";

            List<TabConfigurationEditorPart> editorParts = new List<TabConfigurationEditorPart>()
            {
                tabConfigurationEditorPart
            };

            return new EditorPartCollection(editorParts);
        }

        /// <summary>
        /// Returns the object that should be used in the tool pane instead of the Web Part object.
        /// </summary>
        public override object WebBrowsableObject
        {
            get
            {
                // The tool pane edits this part's own properties.
                return this;
            }
        }

    }
}

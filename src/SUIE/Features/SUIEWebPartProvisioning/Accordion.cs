using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SUIE
{
    /// <summary>
    /// Allows a number of WebParts contained in a single ASPX page to generate a web page that displays the hosted web part as an accordion interface.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class Accordion : WebPart
    {
        private HtmlGenericControl _divAccordionContent;

        /// <summary>
        /// Gets or sets a value indicating whether the Accordion is Enabled
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool AccordionEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the first item is open
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool AccordionFirstItemOpened { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the height should be evaluated automatically
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool AccordionAutoHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the style should be cleared
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool AccordionClearStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Accordion is Collapsible
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool AccordionCollapsible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the icon used to indicate an open or closed panel
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue("arrow")]
        public string AccordionIcon { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the event to click and open a accordion panel
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue("click")]
        public string AccordionEvent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the theme to use
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [System.ComponentModel.DefaultValue("ui-lightness")]
        public string AccordionTheme { get; set; }


        /// <summary>
        /// Creates the Web Part controls hierarchy.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Hide the Accordion web part itself
            Hidden = true;

            // set Web Part Chrome. Can be None, BorderOnly or TitleAndBorder
            this.ChromeType = PartChromeType.Default;

            // Set a css class based on ID of this instance of the WebPart
            this.CssClass = "SUIEAccordion SUIEAccordion-" + this.ID;

            // Each setting is written as text into a hidden div whose second class names it, so
            // that the client script can read it. Keep these class names and the script's
            // selectors in step.
            _divAccordionContent = new HtmlGenericControl("div");
            _divAccordionContent.ID = "SUIEAccordionContent";

            // The Edit link.
            _divAccordionContent.InnerHtml = "<a href=\"javascript:ShowToolPane2Wrapper('Edit',this,'" + this.ID + "')\">Edit</a> this Web Part to configure the Accordion.";

            // Add the manually controlled parameters
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionEnabled'>" + this.AccordionEnabled.ToString() + "</div>";
            // DefaultValue attributes do not set these properties. Until a value is applied, the
            // bools read False and the strings null. bool.ToString gives "True" or "False",
            // capitalized.
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionFirstItemOpened'>" + this.AccordionFirstItemOpened.ToString() + "</div>";
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionAutoHeight'>" + this.AccordionAutoHeight.ToString() + "</div>";
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionClearStyle'>" + this.AccordionClearStyle.ToString() + "</div>";
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionCollapsible'>" + this.AccordionCollapsible.ToString() + "</div>";
            // A null string concatenates as empty, so an unset icon, event or theme gives an empty
            // div.
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionIcon'>" + this.AccordionIcon + "</div>";
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionEvent'>" + this.AccordionEvent + "</div>";
            _divAccordionContent.InnerHtml += "<div class='SUIEHidden SUIEAccordionTheme'>" + this.AccordionTheme + "</div>";
            
            // The Javascript to initialise the accordion manupulation
            _divAccordionContent.InnerHtml += "<script type=\"text/javascript\">$(document).ready(function () { $('.SUIEAccordion-" + this.ID + "').Accordion(); }); </script>";

            // The script in this div selects by the per-instance class set above, for example
            // .SUIEAccordion-Accordion1, so that only this instance is built. It needs this.ID to
            // be set and usable in a CSS selector.
            this.Controls.Add(_divAccordionContent);
        }

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The base sheet is added first and the theme after it, so the theme's rules win where
            // both match. AddCss skips an href already in the head, whatever the id. With
            // AccordionTheme "smoothness" the theme line adds nothing, and a Tabber on the same
            // page shares this base sheet.
            AddCss("SUIEjQueryUI", "/_layouts/SUIE/css/jquery-ui/smoothness/jquery-ui-1.8.16.custom.css");
            // A null theme gives the path
            // /_layouts/SUIE/css/jquery-ui//jquery-ui-1.8.16.custom.css.
            AddCss("SUIEAccordionTheme-" + this.ID, "/_layouts/SUIE/css/jquery-ui/" + this.AccordionTheme + "/jquery-ui-1.8.16.custom.css");
            AddCss("SUIEAccordionBaseStyles", "/_layouts/SUIE/css/Accordion.css");

            // This is keyed by typeof(WebPart), not this type, so Tabber and Accordion share the
            // key and jQuery is emitted once per page, whichever part registers first.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(WebPart), "jquery-1.6.2.min.js"))
            {
                // This overload adds no script tags, so the string carries its own. Blocks are
                // written at the start of the form in registration order: jQuery, then jQuery UI,
                // then Accordion.js. That puts them ahead of the inline ready call in the part's
                // markup.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(WebPart), "jquery-1.6.2.min.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/jquery-1.6.2.min.js\" ></script>");
            }

            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(WebPart), "jquery-ui-1.8.16.custom.min.js"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(WebPart), "jquery-ui-1.8.16.custom.min.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/jquery-ui-1.8.16.custom.min.js\" ></script>");
            }

            // This is keyed by this type, so two Accordions on one page emit Accordion.js once.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "Accordion.js"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Accordion.js", " <script type=\"text/javascript\" src=\"/_layouts/SUIE/scripts/Accordion.js\" ></script>");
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
            // Page.Header is null unless the page's head element has runat="server".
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
                    // Duplicates are found by exact href, not by id. A path that differs only in
                    // case is added again.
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
            // Return an AccordionConfigurationEditorPart.
            AccordionConfigurationEditorPart accordionConfigurationEditorPart = new AccordionConfigurationEditorPart();
            // Prefixing the part's ID keeps editor part IDs unique when several Accordions share a
            // page, for example Accordion1_SUIEAccordionConfigurationEditorPart.
            accordionConfigurationEditorPart.ID = this.ID + "_SUIEAccordionConfigurationEditorPart";

            List<AccordionConfigurationEditorPart> editorParts = new List<AccordionConfigurationEditorPart>()
            {
                accordionConfigurationEditorPart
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

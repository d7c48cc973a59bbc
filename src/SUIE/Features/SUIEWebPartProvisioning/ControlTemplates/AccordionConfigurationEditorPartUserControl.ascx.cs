using System;
using System.IO;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;

namespace SUIE.ControlTemplates
{
    /// <summary>
    /// Logic behind Accordion Configuration editor Web Part for SUIE Accordion
    /// </summary>
    public class AccordionConfigurationEditorPartUserControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Page_Load changes this from "0" to "1" on load and leaves any other value as it is.
        /// </summary>
        protected HiddenField hiddenFieldDetectRequest;

        protected CheckBox chkEnabled;

        protected CheckBox chkFirstItemOpen;

        protected CheckBox chkAutoHeight;

        protected CheckBox chkClearStyle;

        protected CheckBox chkCollapsible;

        protected DropDownList ddlIcon;

        protected DropDownList ddlEvent;

        protected DropDownList ddlTheme;

        /// <summary>
        /// Parent editor part associated with this user control
        /// </summary>
        private AccordionConfigurationEditorPart parentEditorPart;

        /// <summary>
        /// Standard event for loading the page
        /// </summary>
        /// <param name="sender">object raising event</param>
        /// <param name="e">additional event args</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This stays null when the control is hosted by anything other than
            // AccordionConfigurationEditorPart. ApplyChanges below depends on it and on Page_Load
            // having run.
            this.parentEditorPart = this.Parent as AccordionConfigurationEditorPart;
            
            if (this.hiddenFieldDetectRequest.Value == "0")
            {
                this.hiddenFieldDetectRequest.Value = "1";
            }

        }

        /// <summary>
        /// Property to gain access to the Enabled setting of the configured Accordion
        /// </summary>
        public bool AccordionEnabled
        {
            get
            {
                // The settings live only in the controls, so every getter reads the control's
                // current state.
                return this.chkEnabled.Checked;
            }

            set
            {
                this.chkEnabled.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the First Item Open setting of the configured Accordion
        /// </summary>
        public bool AccordionFirstItemOpen
        {
            get
            {
                return this.chkFirstItemOpen.Checked;
            }

            set
            {
                this.chkFirstItemOpen.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the AutoHeight setting of the configured Accordion
        /// </summary>
        public bool AccordionAutoHeight
        {
            get
            {
                return this.chkAutoHeight.Checked;
            }

            set
            {
                this.chkAutoHeight.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Clear Style setting of the configured Accordion
        /// </summary>
        public bool AccordionClearStyle
        {
            get
            {
                return this.chkClearStyle.Checked;
            }

            set
            {
                this.chkClearStyle.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Collapsible setting of the configured Accordion
        /// </summary>
        public bool AccordionCollapsible
        {
            get
            {
                return this.chkCollapsible.Checked;
            }

            set
            {
                this.chkCollapsible.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Icon setting of the configured Accordion
        /// </summary>
        public string AccordionIcon
        {
            get
            {
                return this.ddlIcon.SelectedValue;
            }

            set
            {
                // Setting a value that no item in a filled list holds throws
                // ArgumentOutOfRangeException. The stored value must match one of the item values.
                this.ddlIcon.SelectedValue = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Event setting of the configured Accordion
        /// </summary>
        public string AccordionEvent
        {
            get
            {
                return this.ddlEvent.SelectedValue;
            }

            set
            {
                this.ddlEvent.SelectedValue = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Theme setting of the configured Accordion
        /// </summary>
        public string AccordionTheme
        {
            get
            {
                return this.ddlTheme.SelectedValue;
            }

            set
            {
                // The list is filled on the first set only. Filling it on later sets would add
                // every folder name again.
                if (this.ddlTheme.Items.Count == 0)
                {
                    GetThemes();
                }
                this.ddlTheme.SelectedValue = value;
            }
        }

        /// <summary>
        /// This method copies the UI values to the parent editor part asociated with this control.
        /// </summary>
        private void ApplyChanges()
        {
            // Each property is set from the control it wraps, so the values do not change. The
            // effect is the last call, which hands the values to the parent editor part.
            this.AccordionEnabled = this.chkEnabled.Checked;
            this.AccordionFirstItemOpen = this.chkFirstItemOpen.Checked;
            this.AccordionAutoHeight = this.chkAutoHeight.Checked;
            this.AccordionClearStyle = this.chkClearStyle.Checked;
            this.AccordionCollapsible = this.chkCollapsible.Checked;
            this.AccordionIcon = this.ddlIcon.SelectedValue;
            this.AccordionEvent = this.ddlEvent.SelectedValue;
            this.AccordionTheme = this.ddlTheme.SelectedValue;
            this.parentEditorPart.ApplyChanges();
        }

        /// <summary>
        /// Gets the themes from the jQuery UI theme folders in the SharePoint layouts directory.
        /// </summary>
        private void GetThemes()
        {
            // The SharePoint setup root is joined to the relative folder with +, so spPath must
            // end with a directory separator.
            string spPath = SPUtility.GetGenericSetupPath(string.Empty);
            string themePath = Path.Combine("TEMPLATE", "LAYOUTS", "SUIE", "css", "jquery-ui");
            // This throws DirectoryNotFoundException if the folder is absent. No sorting is
            // applied, so the list follows the order in which the folder names are returned.
            string[] themes = Directory.GetDirectories(spPath + themePath);

            foreach (string s in themes)
            {
                // For "...\jquery-ui\base", the item text and value are both "base". Each theme
                // folder becomes a choice.
                this.ddlTheme.Items.Add(Path.GetFileName(s));
            }

        }
    }
}

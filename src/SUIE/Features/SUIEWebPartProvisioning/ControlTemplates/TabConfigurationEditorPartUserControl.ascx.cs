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
    /// Logic behind Tab Configuration editor Web Part for SUIE Tabber
    /// </summary>
    public class TabConfigurationEditorPartUserControl : System.Web.UI.UserControl
    {
        protected HiddenField hiddenFieldDetectRequest;

        protected CheckBox chkEnabled;

        protected RadioButton rdbHorizontal;

        protected RadioButton rdbVertical;

        protected DropDownList ddlTheme;

        /// <summary>
        /// Parent editor part associated with this user control
        /// </summary>
        private TabConfigurationEditorPart parentEditorPart;

        /// <summary>
        /// Standard event for loading the page
        /// </summary>
        /// <param name="sender">object raising event</param>
        /// <param name="e">additional event args</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is null unless the host is TabConfigurationEditorPart. ApplyChanges below calls
            // through it.
            this.parentEditorPart = this.Parent as TabConfigurationEditorPart;

            // Only "0" is changed, to "1". Any other value is left as it is.
            if (this.hiddenFieldDetectRequest.Value == "0")
            {
                this.hiddenFieldDetectRequest.Value = "1";
            }

        }

        /// <summary>
        /// Property to gain access to the Enabled setting of the configured Tabber
        /// </summary>
        public bool TabsEnabled
        {
            get
            {
                return this.chkEnabled.Checked;
            }

            set
            {
                this.chkEnabled.Checked = value;
            }
        }

        /// <summary>
        /// Property to gain access to the Orientation setting of the configured Tabber
        /// </summary>
        public TabOrientationEnum TabOrientation
        {
            get
            {
                // Vertical is reported only when rdbVertical is checked. Any other state,
                // including neither button checked, reads as horizontal.
                if (this.rdbVertical.Checked)
                {
                    return TabOrientationEnum.vertical;
                }
                return TabOrientationEnum.horizontal;
            }
            set
            {
                if (value == TabOrientationEnum.vertical)
                {
                    this.rdbVertical.Checked = true;
                }
                else
                {
                    this.rdbHorizontal.Checked = true;
                }
            }
        }

        /// <summary>
        /// Property to gain access to the Theme setting of the configured Tabber
        /// </summary>
        public string TabTheme
        {
            get
            {
                return this.ddlTheme.SelectedValue;
            }

            set
            {
                // The themes are loaded once, on the first set, so SelectedValue has items to
                // match. A value not among the folder names throws ArgumentOutOfRangeException.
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
            // The values are written back from their own controls. The call to the parent at the
            // end is what passes them on.
            this.TabsEnabled = this.chkEnabled.Checked;
            if (this.rdbVertical.Checked)
            {
                this.TabOrientation = TabOrientationEnum.vertical;
            }
            else
            {
                this.TabOrientation = TabOrientationEnum.horizontal;
            }
            this.TabTheme = this.ddlTheme.SelectedValue;
            this.parentEditorPart.ApplyChanges();
        }

        /// <summary>
        /// Gets the themes from the jQuery UI theme folders in the SharePoint layouts directory.
        /// </summary>
        private void GetThemes()
        {
            // This reads the same folder as the Accordion control, so both editors offer the same
            // themes.
            string spPath = SPUtility.GetGenericSetupPath(string.Empty);
            string themePath = Path.Combine("TEMPLATE", "LAYOUTS", "SUIE", "css", "jquery-ui");
            string[] themes = Directory.GetDirectories(spPath + themePath);

            foreach (string s in themes)
            {
                this.ddlTheme.Items.Add(Path.GetFileName(s));
            }

        }
    }

}

namespace SUIE
{
    /// <summary>
    /// Enum for tabber orientation
    /// </summary>
    public enum TabOrientationEnum
    {
        /// <summary>
        /// Enum Horizontal
        /// </summary>
        horizontal,

        /// <summary>
        /// Enum Vertical
        /// </summary>
        vertical
    }
}

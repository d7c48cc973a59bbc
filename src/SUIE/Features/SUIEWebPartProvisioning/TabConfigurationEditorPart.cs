using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;
using SUIE.ControlTemplates;

namespace SUIE
{
    /// <summary>
    /// Tab configuration editor Web Part for SUIE Tabber
    /// </summary>
    public class TabConfigurationEditorPart : EditorPart
    {
        /// <summary>
        /// The virtual path to TabConfigurationEditorPartUserControl.
        /// </summary>
        private const string TabControlConfigurationPath = "~/_CONTROLTEMPLATES/SUIE/TabConfigurationEditorPartUserControl.ascx";

        /// <summary>
        /// The ID that is assigned to the TabConfigurationEditorPartUserControl.
        /// </summary>
        private const string UserControlID = "OperationsUserControl";

        /// <summary>
        /// User control for configuratin options
        /// </summary>
        private TabConfigurationEditorPartUserControl configuratorControl;

        /// <summary>
        /// Constructor
        /// </summary>
        public TabConfigurationEditorPart()
        {
            // The title labels this editor part's section in the Web Part editing pane.
            this.Title = "Configuration";
        }

        /// <summary>
        /// Called when a shared property has been changed and the changes are to be
        /// saved to storage.
        /// </summary>
        /// <returns><b>true</b> if the EditorPart updated the properties successfully, or <b>false</b> if
        /// not.</returns>
        public override bool ApplyChanges()
        {
            // This creates configuratorControl before it is read. Otherwise the field may still be
            // null.
            this.EnsureChildControls();
            Tabber tabber = this.WebPartToEdit as Tabber;
            // If the edited part is not a Tabber, false reports failure and no property is
            // written.
            if (tabber == null)
            {
                return false;
            }

            // Each setting needs a line here and a matching line in CreateChildControls.
            tabber.TabsEnabled = this.configuratorControl.TabsEnabled;
            tabber.TabOrientation = this.configuratorControl.TabOrientation;
            tabber.TabTheme = this.configuratorControl.TabTheme;

            return true;
        }

        /// <summary>
        /// Called when the current values of the connected WebPart are to be 
        /// reflected in the UI of the EditorPart.
        /// </summary>
        public override void SyncChanges()
        {
            // The UI is filled from the web part only in CreateChildControls, not here.
            this.EnsureChildControls();
        }

        /// <summary>
        /// Creates the controls that make up the editor user interface(UI) in the 
        /// current ToolPart or EditorPart instance.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // Load the user control that hosts the configuration UI.
            this.configuratorControl = this.Page.LoadControl(TabControlConfigurationPath) as TabConfigurationEditorPartUserControl;
            // A fixed ID keeps posted values mapped to the same controls across requests.
            this.configuratorControl.ID = UserControlID;

            Tabber tabber = this.WebPartToEdit as Tabber;
            // For a part that is not a Tabber, the control is never added, and the section renders
            // empty.
            if (tabber == null)
            {
                return;
            }

            this.configuratorControl.TabsEnabled = tabber.TabsEnabled;
            this.configuratorControl.TabOrientation = tabber.TabOrientation;
            // The theme list is filled inside this setter before the value is selected.
            this.configuratorControl.TabTheme = tabber.TabTheme;

            // The control is added after its values are set.
            this.Controls.Add(this.configuratorControl);
        }

    }
}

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
    /// Accordion configuration editor Web Part for SUIE Accordion
    /// </summary>
    public class AccordionConfigurationEditorPart : EditorPart
    {
        /// <summary>
        /// The virtual path to AccordionConfigurationEditorPartUserControl.
        /// </summary>
        private const string AccordionControlConfigurationPath = "~/_CONTROLTEMPLATES/SUIE/AccordionConfigurationEditorPartUserControl.ascx";

        /// <summary>
        /// The ID that is assigned to the AccordionConfigurationEditorPartUserControl.
        /// </summary>
        private const string UserControlID = "OperationsUserControl";

        /// <summary>
        /// User control for configuratin options
        /// </summary>
        private AccordionConfigurationEditorPartUserControl configuratorControl;

        /// <summary>
        /// Constructor
        /// </summary>
        public AccordionConfigurationEditorPart()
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
            // This creates configuratorControl if CreateChildControls has not run yet. Without it
            // the field could still be null when the values are read below.
            this.EnsureChildControls();
            Accordion accordion = this.WebPartToEdit as Accordion;
            // If the edited part is not an Accordion, nothing is copied and false reports the
            // apply as unsuccessful.
            if (accordion == null)
            {
                return false;
            }

            // Settings map one to one. A setting added to the user control needs a line here and a
            // matching line in CreateChildControls.
            accordion.AccordionEnabled = this.configuratorControl.AccordionEnabled;
            accordion.AccordionFirstItemOpened = this.configuratorControl.AccordionFirstItemOpen;
            accordion.AccordionAutoHeight = this.configuratorControl.AccordionAutoHeight;
            accordion.AccordionClearStyle = this.configuratorControl.AccordionClearStyle;
            accordion.AccordionCollapsible = this.configuratorControl.AccordionCollapsible;
            accordion.AccordionIcon = this.configuratorControl.AccordionIcon;
            accordion.AccordionEvent = this.configuratorControl.AccordionEvent;
            accordion.AccordionTheme = this.configuratorControl.AccordionTheme;

            return true;
        }

        /// <summary>
        /// Called when the current values of the connected WebPart are to be 
        /// reflected in the UI of the EditorPart.
        /// </summary>
        public override void SyncChanges()
        {
            // Only the controls are ensured here. The control values come from the web part once,
            // when CreateChildControls runs.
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
            this.configuratorControl = this.Page.LoadControl(AccordionControlConfigurationPath) as AccordionConfigurationEditorPartUserControl;
            // A fixed ID keeps the control's naming path the same on each request, so posted
            // values map back to the same checkboxes and lists.
            this.configuratorControl.ID = UserControlID;

            Accordion accordion = this.WebPartToEdit as Accordion;
            // For a part that is not an Accordion, the user control is never added to Controls, so
            // the section renders empty.
            if (accordion == null)
            {
                return;
            }

            // Values are set before the control is added to Controls. Setting AccordionTheme also
            // fills the theme list the first time.
            this.configuratorControl.AccordionEnabled = accordion.AccordionEnabled;
            this.configuratorControl.AccordionFirstItemOpen = accordion.AccordionFirstItemOpened;
            this.configuratorControl.AccordionAutoHeight = accordion.AccordionAutoHeight;
            this.configuratorControl.AccordionClearStyle = accordion.AccordionClearStyle;
            this.configuratorControl.AccordionCollapsible = accordion.AccordionCollapsible;
            this.configuratorControl.AccordionIcon = accordion.AccordionIcon;
            this.configuratorControl.AccordionEvent = accordion.AccordionEvent;
            this.configuratorControl.AccordionTheme = accordion.AccordionTheme;

            this.Controls.Add(this.configuratorControl);
        }
    }
}

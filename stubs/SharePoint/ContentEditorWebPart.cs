// Stand-in for SharePoint 2010: a content web part like SharePoint's ContentEditorWebPart.
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.WebPartPages
{
    /// <summary>
    /// A web part that shows a title and some HTML content.
    /// </summary>
    [ParseChildren(true, "Content")]
    public class ContentEditorWebPart : WebPart
    {
        /// <summary>
        /// Gets or sets the HTML that the web part shows.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public string Content { get; set; }

        /// <summary>
        /// Creates the Web Part controls hierarchy.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Add(new LiteralControl(this.Content));
        }
    }
}

// Stand-in for SharePoint 2010: a vertical web part zone, rendered with the markup of SharePoint's.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.WebPartPages
{
    /// <summary>
    /// A zone that holds the web parts declared in its ZoneTemplate and renders one table row for each.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class WebPartZone : Control
    {
        /// <summary>
        /// Gets or sets the template that declares the web parts of the zone.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate { get; set; }

        /// <summary>
        /// Creates the web parts of the zone.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnInit(EventArgs e)
        {
            if (this.ZoneTemplate != null)
            {
                this.ZoneTemplate.InstantiateIn(this);
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Renders a row for each web part: its cell, its title and its body with its child controls.
        /// </summary>
        /// <param name="writer">The writer of the page.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table class=\"s4-wpTopTable\" id=\"" + this.ClientID + "\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\">");
            foreach (Control control in this.Controls)
            {
                WebPart webPart = control as WebPart;
                if (webPart == null)
                {
                    continue;
                }

                writer.Write("<tr><td id=\"MSOZoneCell_WebPart" + webPart.ClientID + "\" class=\"s4-wpcell\"" + (webPart.Hidden ? " style=\"display:none\"" : string.Empty) + ">");
                writer.Write("<h3 class=\"ms-WPTitle\"><span>" + HttpUtility.HtmlEncode(webPart.Title) + "</span></h3>");
                writer.Write("<div class=\"ms-WPBody " + webPart.CssClass + "\" id=\"" + webPart.ClientID + "\">");
                // Only the child controls are written, so a part's own Render override has no
                // effect here, unlike in SharePoint's zone.
                foreach (Control child in webPart.Controls)
                {
                    child.RenderControl(writer);
                }

                writer.Write("</div></td></tr>");
            }

            writer.Write("</table>");
        }
    }
}

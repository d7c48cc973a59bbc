using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SUIE.Tests
{
    /// <summary>
    /// The Accordion on the example page in headless chromium.
    /// </summary>
    [Collection("Site")]
    public class AccordionTests
    {
        /// <summary>
        /// The headers of the accordion: their classes, their icon and their title.
        /// </summary>
        private const string Header = "<h3 class=\"ms-WPTitle ui-accordion-header([^\"]*)\"[^>]*>(?:<span class=\"ui-accordion-header-icon ui-icon ([^\"]*)\"></span>)?<span>([^<]*)</span>";

        /// <summary>
        /// The example page.
        /// </summary>
        private readonly Site site;

        /// <summary>
        /// Starts each test from the page's own values.
        /// </summary>
        /// <param name="site">The example page.</param>
        public AccordionTests(Site site)
        {
            this.site = site;
            // The Site fixture is shared across the collection, so this reset keeps settings
            // stored by an earlier test from leaking in.
            this.site.Reset();
        }

        /// <summary>
        /// The other web parts of the Left zone become the sections, in page order, the first open, with triangle icons.
        /// </summary>
        [Fact]
        public void AccordionIsBuiltFromTheZonesWebParts()
        {
            string zone = LeftZone(this.site.Dom());
            // Group 1 holds the header's extra classes, group 2 the icon class (empty when there
            // is no icon span), and group 3 the title.
            Match[] headers = Regex.Matches(zone, Header).Cast<Match>().ToArray();
            Assert.Equal(new[] { "Announcements", "Links", "Contacts" }, headers.Select(header => header.Groups[3].Value));
            Assert.Equal(new[] { true, false, false }, headers.Select(header => header.Groups[1].Value.Contains("ui-accordion-header-active")));
            Assert.Equal(new[] { "ui-icon-triangle-1-s", "ui-icon-triangle-1-e", "ui-icon-triangle-1-e" }, headers.Select(header => header.Groups[2].Value));
            // There are two spaces after ms-WPBody: the zone writes "ms-WPBody " plus an empty
            // CssClass, and the accordion class follows after another space.
            Assert.Matches("class=\"ms-WPBody  ui-accordion-content[^\"]*\" id=\"Announcements\"[^>]*style=\"display: block;\"><p>The car park", zone);
            // The Links cell is left empty once its title and body move into the accordion.
            // "display: none;" with a space differs from the zone's own display:none, so it was
            // set on the client.
            Assert.Contains("<td id=\"MSOZoneCell_WebPartLinks\" class=\"s4-wpcell\" style=\"display: none;\"></td>", zone);
        }

        /// <summary>
        /// FirstItemOpened off leaves every section closed; Icon plus gives plus icons; ClearStyle off with AutoHeight on
        /// gives the sections one height; Enabled off leaves the web parts as they are.
        /// </summary>
        [Fact]
        public void AccordionSettingsChooseItsBranches()
        {
            // The empty values turn FirstItemOpened and ClearStyle off; the summary above gives
            // the expected effect of each.
            this.site.Edit("Accordion1", "chkFirstItemOpen=", "chkClearStyle=", "ddlIcon=plus");
            string zone = LeftZone(this.site.Dom());
            Match[] headers = Regex.Matches(zone, Header).Cast<Match>().ToArray();
            Assert.Equal(3, headers.Length);
            Assert.All(headers, header => Assert.DoesNotContain("ui-accordion-header-active", header.Groups[1].Value));
            Assert.All(headers, header => Assert.Equal("ui-icon-plus", header.Groups[2].Value));
            // Each closed section carries an inline height in pixels, which may be fractional.
            Assert.Equal(3, Regex.Matches(zone, "ui-accordion-content[^>]*style=\"display: none; height: [0-9.]+px;\"").Count);

            this.site.Edit("Accordion1", "chkEnabled=");
            zone = LeftZone(this.site.Dom());
            Assert.DoesNotContain("ui-accordion", zone);
            // With Enabled off, the zone's own markup stays: one space after ms-WPBody and no
            // hiding style on the cell.
            Assert.Contains("<td id=\"MSOZoneCell_WebPartLinks\" class=\"s4-wpcell\"><h3 class=\"ms-WPTitle\"><span>Links</span></h3><div class=\"ms-WPBody \" id=\"Links\">", zone);
        }

        /// <summary>
        /// Gets the Left zone of a page.
        /// </summary>
        /// <param name="dom">The page.</param>
        /// <returns>The zone's table.</returns>
        private static string LeftZone(string dom)
        {
            // Singleline lets "." cross line breaks. The lazy .*? stops at the first </table>, so
            // a nested table would cut the zone short.
            return Regex.Match(dom, "<table class=\"s4-wpTopTable\" id=\"Left\".*?</table>", RegexOptions.Singleline).Value;
        }
    }
}

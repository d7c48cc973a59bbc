using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SUIE.Tests
{
    /// <summary>
    /// The Tabber on the example page in headless chromium.
    /// </summary>
    [Collection("Site")]
    public class TabberTests
    {
        /// <summary>
        /// The example page.
        /// </summary>
        private readonly Site site;

        /// <summary>
        /// Starts each test from the page's own values.
        /// </summary>
        /// <param name="site">The example page.</param>
        public TabberTests(Site site)
        {
            this.site = site;
            this.site.Reset();
        }

        /// <summary>
        /// The other web parts of the Right zone become tabs inside the Tabber, in page order, the first panel showing.
        /// </summary>
        [Fact]
        public void TabsAreBuiltFromTheZonesWebParts()
        {
            string tabber = Tabber(this.site.Dom());
            // The trailing space requires ui-tabs to follow SUIETabberTabs directly; a vertical
            // Tabber has its mark in between.
            Assert.Contains("class=\"SUIETabberTabs ui-tabs ", tabber);
            Assert.DoesNotContain("SUIETabberVertical", tabber);
            // The backreference requires each tab's text to equal the panel ID it links to. The
            // tabs must be News, Events, Documents in that order.
            Assert.Equal(new[] { "News", "Events", "Documents" }, Regex.Matches(tabber, "<a href=\"#([^\"]*)\" class=\"ui-tabs-anchor\"[^>]*><span>\\1</span></a>").Cast<Match>().Select(label => label.Groups[1].Value));
            // Only the first panel is visible; the others are hidden.
            Assert.Equal(
                new[] { "News false", "Events true", "Documents true" },
                Regex.Matches(tabber, "ui-tabs-panel[^\"]*\" id=\"([^\"]*)\"[^>]*aria-hidden=\"([a-z]*)\"").Cast<Match>().Select(panel => panel.Groups[1].Value + " " + panel.Groups[2].Value));
        }

        /// <summary>
        /// Orientation vertical marks the tabs for Tabber.css; Enabled off leaves the web parts as they are.
        /// </summary>
        [Fact]
        public void TabberSettingsChooseItsBranches()
        {
            this.site.Edit("Tabber1", "TabOrientation=rdbVertical");
            Assert.Contains("class=\"SUIETabberTabs SUIETabberVertical ui-tabs ", Tabber(this.site.Dom()));

            // No reset before this step, so the vertical orientation stays stored while Enabled is
            // turned off.
            this.site.Edit("Tabber1", "chkEnabled=");
            string dom = this.site.Dom();
            Assert.DoesNotContain("ui-tabs", dom);
            // With Enabled off, Events keeps its own zone cell, title and body.
            Assert.Contains("<td id=\"MSOZoneCell_WebPartEvents\" class=\"s4-wpcell\"><h3 class=\"ms-WPTitle\"><span>Events</span></h3><div class=\"ms-WPBody \" id=\"Events\">", dom);
        }

        /// <summary>
        /// Gets the Tabber web part of a page.
        /// </summary>
        /// <param name="dom">The page.</param>
        /// <returns>The Tabber's cell.</returns>
        private static string Tabber(string dom)
        {
            // The lazy match ends at the first closing cell tag after the Tabber's cell.
            return Regex.Match(dom, "<td id=\"MSOZoneCell_WebPartTabber1\".*?</td>", RegexOptions.Singleline).Value;
        }
    }
}

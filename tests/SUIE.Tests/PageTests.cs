using System.Text.RegularExpressions;
using Xunit;

namespace SUIE.Tests
{
    /// <summary>
    /// The example page: the web parts in their zones, with their style sheets and scripts.
    /// </summary>
    [Collection("Site")]
    public class PageTests
    {
        /// <summary>
        /// The example page.
        /// </summary>
        private readonly Site site;

        /// <summary>
        /// Starts each test from the page's own values.
        /// </summary>
        /// <param name="site">The example page.</param>
        public PageTests(Site site)
        {
            this.site = site;
            // Stored values from earlier tests are dropped, so the zones show the page's own
            // settings.
            this.site.Reset();
        }

        /// <summary>
        /// The zones hold the Accordion's and the Tabber's settings; each style sheet is linked once in the head,
        /// and each shared library is loaded once however many web parts ask for it.
        /// </summary>
        [Fact]
        public void PageHoldsBothWebPartsWithTheirFilesOnce()
        {
            string page = this.site.Get(string.Empty);
            // The lazy match ends at the first closing table tag after the zone's ID, which keeps
            // the two zones apart.
            string left = Regex.Match(page, "id=\"Left\".*?</table>", RegexOptions.Singleline).Value;
            string right = Regex.Match(page, "id=\"Right\".*?</table>", RegexOptions.Singleline).Value;
            Assert.Contains("<div class='SUIEHidden SUIEAccordionEnabled'>True</div>", left);
            Assert.Contains("<div class='SUIEHidden SUIEAccordionIcon'>arrow</div>", left);
            Assert.Contains("<div class='SUIEHidden SUIETabberOrientation'>horizontal</div>", right);

            string head = Regex.Match(page, "<head>.*</head>", RegexOptions.Singleline).Value;
            foreach (string css in new[] { "jquery-ui/smoothness/jquery-ui-1.8.16.custom.css", "jquery-ui/ui-lightness/jquery-ui-1.8.16.custom.css", "Accordion.css", "Tabber.css" })
            {
                // Exactly one link per style sheet in the head, and it must point under the
                // layouts folder.
                Assert.Single(Regex.Matches(head, "<link [^>]*href=\"/_layouts/SUIE/css/" + Regex.Escape(css) + "\""));
                // The linked file must also be served.
                Assert.NotEmpty(this.site.Get("_layouts/SUIE/css/" + css));
            }

            foreach (string script in new[] { "jquery-1.6.2.min.js", "jquery-ui-1.8.16.custom.min.js", "Accordion.js", "Tabber.js" })
            {
                // Scripts are counted across the whole page, since they need not sit in the head.
                Assert.Single(Regex.Matches(page, "<script [^>]*src=\"/_layouts/SUIE/scripts/" + Regex.Escape(script) + "\""));
                Assert.NotEmpty(this.site.Get("_layouts/SUIE/scripts/" + script));
            }
        }
    }
}

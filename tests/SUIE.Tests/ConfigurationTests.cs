using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SUIE.Tests
{
    /// <summary>
    /// The Configuration editor parts of the Accordion and the Tabber in the stand-in's tool pane.
    /// </summary>
    [Collection("Site")]
    public class ConfigurationTests
    {
        /// <summary>
        /// The example page.
        /// </summary>
        private readonly Site site;

        /// <summary>
        /// Starts each test from the page's own values.
        /// </summary>
        /// <param name="site">The example page.</param>
        public ConfigurationTests(Site site)
        {
            this.site = site;
            // The tests share one running site, so values an earlier test stored through OK are
            // removed here; without this a test would start from another test's changes.
            this.site.Reset();
        }

        /// <summary>
        /// The Accordion's tool pane shows its values and every theme; OK keeps the changed values, each under its own name.
        /// </summary>
        [Fact]
        public void AccordionConfigurationShowsAndKeepsItsValues()
        {
            string pane = this.site.Get("?edit=Accordion1");
            // The pane must start with exactly five check boxes checked; unchecking three below
            // leaves ClearStyle and Collapsible, which must then still show True.
            Assert.Equal(5, Regex.Matches(pane, "type=\"checkbox\"[^>]*checked=\"checked\"").Count);
            Assert.Contains("<option selected=\"selected\" value=\"arrow\">", pane);
            Assert.Contains("<option selected=\"selected\" value=\"click\">", pane);
            this.AssertThemeList(pane, "ui-lightness");

            // An empty value unchecks a box; the controls not named keep the values the pane
            // showed.
            string page = this.site.Edit("Accordion1", "chkEnabled=", "chkFirstItemOpen=", "chkAutoHeight=", "ddlIcon=plus", "ddlEvent=mouseover", "ddlTheme=redmond");
            // The answer to OK and a fresh load are both checked, so the values must be stored,
            // not only shown once.
            foreach (string shown in new[] { page, this.site.Get(string.Empty) })
            {
                Assert.Contains("SUIEAccordionEnabled'>False<", shown);
                Assert.Contains("SUIEAccordionFirstItemOpened'>False<", shown);
                Assert.Contains("SUIEAccordionAutoHeight'>False<", shown);
                Assert.Contains("SUIEAccordionClearStyle'>True<", shown);
                Assert.Contains("SUIEAccordionCollapsible'>True<", shown);
                Assert.Contains("SUIEAccordionIcon'>plus<", shown);
                Assert.Contains("SUIEAccordionEvent'>mouseover<", shown);
                Assert.Contains("SUIEAccordionTheme'>redmond<", shown);
                // Choosing a theme must also switch the linked style sheet to that theme's folder.
                Assert.Contains("href=\"/_layouts/SUIE/css/jquery-ui/redmond/jquery-ui-1.8.16.custom.css\"", shown);
            }
        }

        /// <summary>
        /// The Tabber's tool pane shows its values and every theme; OK keeps the changed values, and a later change keeps the others.
        /// </summary>
        [Fact]
        public void TabberConfigurationShowsAndKeepsItsValues()
        {
            string pane = this.site.Get("?edit=Tabber1");
            Assert.Matches("type=\"checkbox\"[^>]*checked=\"checked\"", pane);
            Assert.Matches("value=\"rdbHorizontal\" checked=\"checked\"", pane);
            this.AssertThemeList(pane, "ui-lightness");

            // The radio group is named TabOrientation and given the value of the button to check.
            string page = this.site.Edit("Tabber1", "chkEnabled=", "TabOrientation=rdbVertical", "ddlTheme=sunny");
            Assert.Contains("SUIETabberEnabled'>False<", page);
            Assert.Contains("SUIETabberOrientation'>vertical<", page);
            Assert.Contains("SUIETabberTheme'>sunny<", page);

            // Only Enabled changes here; Edit posts every other control as the pane shows it, so
            // orientation and theme must come back from the store.
            this.site.Edit("Tabber1", "chkEnabled=on");
            page = this.site.Get(string.Empty);
            Assert.Contains("SUIETabberEnabled'>True<", page);
            Assert.Contains("SUIETabberOrientation'>vertical<", page);
            Assert.Contains("SUIETabberTheme'>sunny<", page);
        }

        /// <summary>
        /// Asserts that the theme list holds each theme folder by its name, with the web part's theme selected.
        /// </summary>
        /// <param name="pane">The page with the tool pane.</param>
        /// <param name="theme">The web part's theme.</param>
        private void AssertThemeList(string pane, string theme)
        {
            // The lazy match stops at the first closing select tag, so only the theme list's
            // options are read.
            string list = Regex.Match(pane, "<select name=\"[^\"]*ddlTheme\".*?</select>", RegexOptions.Singleline).Value;
            Assert.Contains("<option selected=\"selected\" value=\"" + theme + "\">", list);
            // Both sides are sorted, so option order is free, but each theme folder must appear
            // once and no other option may be listed.
            Assert.Equal(
                Directory.GetDirectories(this.site.ThemeFolder).Select(Path.GetFileName).OrderBy(name => name),
                Regex.Matches(list, "value=\"([^\"]*)\"").Cast<Match>().Select(option => option.Groups[1].Value).OrderBy(name => name));
        }
    }
}

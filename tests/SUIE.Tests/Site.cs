using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace SUIE.Tests
{
    /// <summary>
    /// The example page, served by start.sh on a free port for the tests of the Site collection.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The folder that holds start.sh.
        /// </summary>
        private readonly string top;

        /// <summary>
        /// The start command while it runs.
        /// </summary>
        private readonly Process server;

        /// <summary>
        /// What the start command printed.
        /// </summary>
        private readonly StringBuilder log = new StringBuilder();

        /// <summary>
        /// Starts the example page and waits until it answers.
        /// </summary>
        public Site()
        {
            // Walks up from the test output folder to the folder holding start.sh. TrimEnd matters
            // because GetDirectoryName of a path ending in a separator gives back the same folder.
            this.top = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(this.top, "start.sh")))
            {
                this.top = Path.GetDirectoryName(this.top.TrimEnd(Path.DirectorySeparatorChar));
            }

            // The server starts with no stored personalization.
            this.Reset();
            // Port 0 lets the system pick a free port; the listener is stopped so start.sh can
            // take it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            this.Address = "http://127.0.0.1:" + port + "/";

            // exec makes start.sh run in the process that server stands for, so Dispose signals
            // the script itself. 2>&1 puts its errors into the log, since Start drops standard
            // error.
            this.server = Start("bash", "-c \"exec bash start.sh " + port + " 2>&1\"", this.top, this.log);
            DateTime deadline = DateTime.Now.AddMinutes(5);
            while (true)
            {
                try
                {
                    this.Get(string.Empty);
                    return;
                }
                catch (WebException) when (!this.server.HasExited && DateTime.Now < deadline)
                {
                    Thread.Sleep(1000);
                }
                catch (WebException)
                {
                    throw new InvalidOperationException("The example page did not start:\n" + this.log);
                }
            }
        }

        /// <summary>
        /// Gets the address of the example page.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Gets the folder of the SharePoint root's jQuery UI themes.
        /// </summary>
        public string ThemeFolder
        {
            get
            {
                return Path.Combine(this.top, "site", "14", "TEMPLATE", "LAYOUTS", "SUIE", "css", "jquery-ui");
            }
        }

        /// <summary>
        /// Empties the personalization store, so that the web parts have the page's values again.
        /// </summary>
        public void Reset()
        {
            // File.Delete does nothing when the file is already gone.
            File.Delete(Path.Combine(this.top, "site", "App_Data", "personalization.txt"));
        }

        /// <summary>
        /// Gets what the site answers for a path.
        /// </summary>
        /// <param name="path">The path after the site's address.</param>
        /// <returns>The body of the answer.</returns>
        public string Get(string path)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(this.Address + path);
            }
        }

        /// <summary>
        /// Gets the example page as headless chromium shows it after its scripts ran.
        /// </summary>
        /// <returns>The page's DOM.</returns>
        public string Dom()
        {
            // A new profile folder per call keeps runs from sharing cache or cookies; it is
            // deleted afterwards.
            string profile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            StringBuilder dom = new StringBuilder();
            using (Process chromium = Start("chromium", "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking --disable-component-update --disable-sync --user-data-dir=" + profile + " --dump-dom " + this.Address, this.top, dom))
            {
                // With output read asynchronously, the parameterless WaitForExit also waits for
                // the output to end, so dom holds the whole dump.
                chromium.WaitForExit();
            }

            Directory.Delete(profile, true);
            return dom.ToString();
        }

        /// <summary>
        /// Opens the tool pane of a web part as its Edit link does, changes its controls and presses OK.
        /// </summary>
        /// <param name="webPart">The web part's ID.</param>
        /// <param name="changes">Each change as {control ID}={value}; an empty value unchecks a check box,
        /// and a radio button is named by its group.</param>
        /// <returns>The page that OK leads to.</returns>
        public string Edit(string webPart, params string[] changes)
        {
            string page = this.Get("?edit=" + webPart);
            NameValueCollection form = new NameValueCollection();
            foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
            {
                // Like a browser, only hidden fields and checked boxes or radio buttons are
                // posted. A checked input without a value posts "on".
                if (input.Value.Contains("type=\"hidden\"") || input.Value.Contains("checked=\"checked\""))
                {
                    Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                    form[Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : "on";
                }
            }

            foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                // Each list posts its selected option, or an empty value if none is selected.
                form[select.Groups[1].Value] = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
            }

            foreach (string change in changes)
            {
                string[] parts = change.Split('=');
                // The control ID is matched as the end of the full name after '$'.
                string name = Regex.Match(page, "name=\"([^\"]*\\$" + parts[0] + ")\"").Groups[1].Value;
                // Removing first means an empty value leaves the field out, as an unchecked box
                // is.
                form.Remove(name);
                if (parts[1].Length > 0)
                {
                    form[name] = parts[1];
                }
            }

            // Posts as if the OK button was pressed.
            form["MSOTlPn_OK"] = "OK";
            // The action is HTML-encoded in the page and may be relative, so it is decoded and
            // resolved against Address.
            string action = WebUtility.HtmlDecode(Regex.Match(page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            using (WebClient client = new WebClient())
            {
                return Encoding.UTF8.GetString(client.UploadValues(new Uri(new Uri(this.Address), action), form));
            }
        }

        /// <summary>
        /// Stops the example page.
        /// </summary>
        public void Dispose()
        {
            // Ends the script, then waits up to 30 seconds for it to exit.
            Start("kill", "-TERM " + this.server.Id, this.top, this.log).WaitForExit();
            this.server.WaitForExit(30000);
        }

        /// <summary>
        /// Starts a program and collects what it prints on its standard output.
        /// </summary>
        /// <param name="program">The program.</param>
        /// <param name="arguments">Its arguments.</param>
        /// <param name="folder">The folder it starts in.</param>
        /// <param name="output">Where its output goes.</param>
        /// <returns>The started process.</returns>
        private static Process Start(string program, string arguments, string folder, StringBuilder output)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.WorkingDirectory = folder;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            // The handler runs on other threads, so appends are locked.
            process.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine(e.Data); } };
            // Standard error is read and dropped so its pipe cannot fill and stall the program.
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }
    }

    /// <summary>
    /// The tests that share the example page, one at a time.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}

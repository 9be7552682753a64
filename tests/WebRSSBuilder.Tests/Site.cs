/*
 * Runs the web application as its own process and drives it over HTTP the way a browser would.
 * Site copies start.sh, nginx.conf and src into a new temporary folder and deletes the copied
 * database file. It runs start.sh with one free loopback port for HTTP and one for FastCGI, then
 * polls About.aspx until the site answers. Browser keeps cookies in its own HttpClient and
 * remembers the final URL and HTML of the last response. Post, Click, Field and Uncheck read that
 * HTML with regular expressions, so a page must be fetched with Get before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace WebRSSBuilder.Tests
{
    /// <summary>
    /// The site started as README starts it, on free ports of 127.0.0.1, from a copy of
    /// WebRSSBuilder.ASP in a temporary folder, so that its database is the tests' own.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The bash process running start.sh; Dispose ends it with SIGTERM.
        /// </summary>
        readonly Process process;
        /// <summary>
        /// A Guid makes the folder unique to each Site, so separate fixtures never share files;
        /// Dispose deletes it with everything in it.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "WebRSSBuilder.Site." + Guid.NewGuid());
        public readonly Uri Root;

        /// <summary>
        /// Points into the copied tree, so tests can open the running site's own SQLite file
        /// directly.
        /// </summary>
        public string Database { get { return Path.Combine(folder, "src/App_Data/ASPNETDB.sqlite"); } }

        public Site()
        {
            int port = FreePort(), fastCgi = FreePort();
            Root = new Uri("http://127.0.0.1:" + port + "/");
            Directory.CreateDirectory(folder);
            string source = TestDatabase.Source("WebRSSBuilder.ASP/");
            // Source ends in "/", so plain concatenation gives the full paths. WaitForExit makes
            // the copy finish before the database file is deleted and the site starts.
            Process.Start("cp", "-r " + source + "start.sh " + source + "nginx.conf " + source + "src " + folder).WaitForExit();
            // File.Delete does not throw when the file is absent, so a source tree without a
            // database file is fine here.
            System.IO.File.Delete(Database);
            process = Process.Start(new ProcessStartInfo("bash", Path.Combine(folder, "start.sh") + " " + port + " " + fastCgi) { UseShellExecute = false });
            // Tries up to 120 times, sleeping 500 ms after each failure, which is about 60 seconds
            // in all. Any exception counts as not ready yet, including a refused connection or a
            // non-success status thrown by Browser.Send.
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
                try
                {
                    new Browser(this).Get("About.aspx");
                    return;
                }
                catch (Exception) { }
            throw new TimeoutException("the site did not start");
        }

        /// <summary>
        /// Binding port 0 lets the operating system pick a free port. The listener is stopped
        /// before returning so that start.sh can bind the port.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Sends SIGTERM, waits at most 10 seconds for bash to exit, then deletes the copied
        /// folder.
        /// </summary>
        public void Dispose()
        {
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
            Directory.Delete(folder, true);
        }
    }

    /// <summary>Uses the site as a browser does: cookies, redirects, forms posted with their current values.</summary>
    public sealed class Browser
    {
        /// <summary>
        /// Each Browser has its own cookie container, so each one is a separate session. The
        /// handler follows redirects, so Url ends up as the final page.
        /// </summary>
        readonly HttpClient client;
        readonly Site site;
        /// <summary>
        /// Url and Html hold the last response. Post resolves the form action against Url and
        /// rebuilds the form from Html.
        /// </summary>
        public Uri Url;
        public string Html;

        public Browser(Site site)
        {
            this.site = site;
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        }

        public Browser Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(site.Root, path)));
        }

        /// <summary>
        /// Posts the page's form with its current values and the fields given as "name=value"; a name
        /// alone clicks that button or link. A name stands for the field whose full name ends in $name.
        /// </summary>
        public Browser Post(params string[] fields)
        {
            // Keyed by field name; a later entry with the same name replaces an earlier one.
            var values = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, @"<input([^>]*)>"))
            {
                string type = Attribute(m.Value, "type"), name = Attribute(m.Value, "name");
                // Sends only hidden, text and password inputs and checked checkboxes; buttons and
                // unchecked boxes stay out. A checkbox with no value attribute posts "on", and
                // other inputs without a value post "".
                if (name != null && (type == "hidden" || type == "text" || type == "password" || (type == "checkbox" && m.Value.Contains("checked"))))
                    values[name] = Attribute(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            // Takes the selected option, or the first option if none is selected. A null value,
            // from an option with no value attribute, is dropped when the body is built.
            foreach (Match m in Regex.Matches(Html, @"<select[^>]*name=""([^""]*)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, @"<option[^>]*selected[^>]*>");
                option = option.Success ? option : Regex.Match(m.Groups[2].Value, @"<option[^>]*>");
                values[m.Groups[1].Value] = Attribute(option.Value, "value");
            }
            // Decodes entities and removes leading line breaks from the textarea content.
            foreach (Match m in Regex.Matches(Html, @"<textarea[^>]*name=""([^""]*)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                values[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            foreach (string field in fields)
            {
                // Splits only on the first '=', so "Email=a=b" sets Email to "a=b".
                string[] pair = field.Split(new[] { '=' }, 2);
                // Walks every name attribute and every __doPostBack target in page order. It takes
                // the first one that equals the short name, ends with "$name" or contains
                // "$name$"; for example, TextBoxTitle resolves to a name like
                // ctl00$MainContent$TextBoxTitle. If nothing matches, the name is used as given.
                string name = Regex.Matches(Html, @"name=""([^""]*)""|__doPostBack\((?:&#39;|')([^'&]*)").Cast<Match>()
                    .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).FirstOrDefault(n => n == pair[0] || n.EndsWith("$" + pair[0]) || n.Contains("$" + pair[0] + "$")) ?? pair[0];
                // With a value, the field is set. A bare name that is a form field, such as a
                // submit button, is sent with "x" as a click. Otherwise it is taken to be a
                // postback link and becomes __EVENTTARGET.
                if (pair.Length == 2)
                    values[name] = pair[1];
                else if (Html.Contains("name=\"" + name + "\""))
                    values[name] = "x";
                else
                    values["__EVENTTARGET"] = name;
            }
            var body = string.Join("&", values.Where(v => v.Value != null).Select(v => WebUtility.UrlEncode(v.Key) + "=" + WebUtility.UrlEncode(v.Value)));
            // The action of the first form tag, entity-decoded and resolved against the current
            // Url.
            string action = WebUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action"));
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action))
            {
                Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")
            });
        }

        /// <summary>Clicks the first postback link with this text, in the table row that shows the given cell, if any.</summary>
        public Browser Click(string text, string cell = null)
        {
            // Matches the entity-encoded __doPostBack('target','argument') link whose text is
            // exactly text. With cell, the same row must continue with plain cells up to a cell
            // holding exactly that text, which picks the link in that row. With no match, both
            // groups are empty strings.
            Match m = Regex.Match(Html, @"__doPostBack\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\)""[^>]*>" + Regex.Escape(text) + "</a>"
                + (cell == null ? "" : "</td>(<td>[^<]*</td>)*?<td>" + Regex.Escape(cell) + "</td>"));
            // __EVENTTARGET equals the hidden field's name, so these values replace the hidden
            // fields' current ones.
            return Post("__EVENTTARGET=" + m.Groups[1].Value, "__EVENTARGUMENT=" + m.Groups[2].Value);
        }

        /// <summary>The name of the input titled so, as a bound field's.</summary>
        public string Field(string title)
        {
            // The title is placed unescaped into the pattern; returns "" when no input carries
            // that title.
            return Regex.Match(Html, "name=\"([^\"]*)\" title=\"" + title + "\"").Groups[1].Value;
        }

        /// <summary>Unchecks every checkbox named so in the page.</summary>
        public Browser Uncheck(string prefix)
        {
            // Edits only the stored Html, so the next Post leaves out the boxes whose names start
            // with prefix.
            Html = Regex.Replace(Html, "(<input[^>]*name=\"" + Regex.Escape(prefix) + "[^>]*)checked=\"checked\"", "$1");
            return this;
        }

        /// <summary>
        /// Posts JSON with the session's cookies and returns the body whatever the status.
        /// </summary>
        public string Send(string path, string json)
        {
            return client.PostAsync(new Uri(site.Root, path), new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Blocks on each task. Url and Html are updated before the status check, so after a thrown
        /// error they still hold the failing response.
        /// </summary>
        Browser Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.SendAsync(request).Result;
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException((int)response.StatusCode + " " + Url + "\n" + Html);
            return this;
        }

        /// <summary>
        /// Needs whitespace before the attribute name and a double-quoted value. Returns the
        /// decoded value, or null if the attribute is absent.
        /// </summary>
        static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}

/*
 * Drives the bills page over HTTP the way a browser would. Open GETs it, Read scrapes the postable
 * fields out of the HTML with regular expressions, and Post, Click and Choose send the form back
 * and read the answer again. Fields carries the form from one request to the next, so a test edits
 * it with Set or Tick before posting, while the query helpers read only the latest Html. Each page
 * has its own HttpClient, whose default handler keeps cookies between its requests. Parallel test
 * runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StudentHostel.Tests
{
    /// <summary>
    /// Does what a browser does with the bills page: GET it, then post the form back with every
    /// field it holds (disabled ones left out), changed as a user would.
    /// </summary>
    public class BillsPage
    {
        /// <summary>
        /// The site must already be running at this address; nothing here starts it.
        /// </summary>
        private const String Url = "http://127.0.0.1:8080/ManagementBills.aspx";
        private readonly HttpClient client = new HttpClient();

        /// <summary>
        /// The last response, its entities decoded.
        /// </summary>
        public String Html { get; private set; }

        /// <summary>
        /// Maps each form name to the value a browser would post; each Read rebuilds it from the
        /// response.
        /// </summary>
        public Dictionary<String, String> Fields { get; } = new Dictionary<String, String>();

        public static async Task<BillsPage> Open()
        {
            BillsPage page = new BillsPage();
            page.Read(await page.client.GetStringAsync(Url));
            return page;
        }

        private static Dictionary<String, String> Attributes(String tag)
        {
            // Only double-quoted name="value" pairs count, and their values are decoded; for
            // example value="a &amp; b" gives "a & b". A repeated attribute name makes
            // ToDictionary throw.
            return Regex.Matches(tag, "(\\w+)=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        }

        private void Read(String html)
        {
            // Html is decoded for the query helpers, but the fields below are scraped from the raw
            // text, whose attribute values Attributes decodes.
            Html = WebUtility.HtmlDecode(html);
            Fields.Clear();
            foreach (Match input in Regex.Matches(html, "<input ([^>]*)>"))
            {
                Dictionary<String, String> a = Attributes(input.Value);
                String type = a.GetValueOrDefault("type", "text");
                // Posts what a browser would: inputs without a name, disabled inputs and submit
                // buttons are skipped, and a checkbox is posted only when checked, its value
                // defaulting to "on". Hidden fields such as __VIEWSTATE are kept, and a missing
                // type counts as text.
                if (a.ContainsKey("name") && !a.ContainsKey("disabled") && type != "submit" && (type != "checkbox" || a.ContainsKey("checked")))
                {
                    Fields[a["name"]] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
                }
            }
            foreach (Match select in Regex.Matches(html, "<select ([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                Dictionary<String, String> a = Attributes(select.Groups[1].Value);
                List<Match> options = Regex.Matches(select.Groups[2].Value, "<option ([^>]*)>").ToList();
                if (!a.ContainsKey("disabled") && options.Count > 0)
                {
                    // Posts the option marked selected, or else the first option; a select without
                    // options is left out.
                    Fields[a["name"]] = Attributes((options.FirstOrDefault(o => o.Value.Contains("selected=")) ?? options[0]).Value)["value"];
                }
            }
            foreach (Match textarea in Regex.Matches(html, "<textarea ([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                Dictionary<String, String> a = Attributes(textarea.Groups[1].Value);
                if (!a.ContainsKey("disabled"))
                {
                    // Leading line breaks are cut because the markup may put one right after the
                    // opening tag, and browsers ignore it there.
                    Fields[a["name"]] = WebUtility.HtmlDecode(textarea.Groups[2].Value).TrimStart('\n', '\r');
                }
            }
        }

        /// <summary>
        /// Posts the form back: target and argument raise an auto-postback or a link, button a click.
        /// </summary>
        private async Task Send(String target, String argument, String button)
        {
            // Works on a copy, so the event keys and the button name go with this request only.
            Dictionary<String, String> form = new Dictionary<String, String>(Fields);
            form["__EVENTTARGET"] = target;
            form["__EVENTARGUMENT"] = argument;
            if (button != null)
            {
                // ASP.NET raises a button's Click when its name is in the form, whatever value it
                // carries.
                form[button] = "x";
            }
            HttpResponseMessage response = await client.PostAsync(Url, new FormUrlEncodedContent(form));
            Read(await response.Content.ReadAsStringAsync());
        }

        public Task Post(String target, String argument = "")
        {
            // target is the name of the control whose postback is raised, as __EVENTTARGET carries
            // it.
            return Send(target, argument, null);
        }

        public Task Click(String button)
        {
            // An empty event target lets ASP.NET take the event from the button's posted name.
            return Send("", "", button);
        }

        private String Select(String name)
        {
            // Takes the first select with that name, up to its closing tag; an unknown name gives
            // "", so Options returns an empty list.
            return Regex.Match(Html, "<select [^>]*name=\"" + Regex.Escape(name) + "\".*?</select>", RegexOptions.Singleline).Value;
        }

        /// <summary>
        /// The option texts of a select, in order.
        /// </summary>
        public List<String> Options(String name)
        {
            return Regex.Matches(Select(name), "<option [^>]*>(.*?)</option>").Select(m => m.Groups[1].Value).ToList();
        }

        public String Selected(String name)
        {
            // The pattern expects selected= to lead the option tag, as ASP.NET renders it. With no
            // option marked, the first option is returned.
            Match option = Regex.Match(Select(name), "<option selected=\"selected\"[^>]*>(.*?)</option>");
            return option.Success ? option.Groups[1].Value : Options(name).FirstOrDefault();
        }

        public void Set(String name, String text)
        {
            // Takes the value of the option whose whole text matches; if none matches, the field
            // is set to "" instead of failing.
            Fields[name] = Regex.Match(Select(name), "<option [^>]*value=\"([^\"]*)\">" + Regex.Escape(text) + "</option>").Groups[1].Value;
        }

        /// <summary>
        /// Picks the option with that text, then raises the select's auto-postback.
        /// </summary>
        public Task Choose(String name, String text)
        {
            Set(name, text);
            return Post(name);
        }

        /// <summary>
        /// Ticks the grid row of that bill alone.
        /// </summary>
        public void Tick(String code)
        {
            // Removes every posted check box first, so only one row stays ticked; ToList copies
            // the keys because Fields changes inside the loop.
            foreach (String box in Fields.Keys.Where(key => key.EndsWith("chkSelect")).ToList())
            {
                Fields.Remove(box);
            }
            // Finds the check box whose cell sits just before the cell holding the code. A code
            // not shown adds a field with an empty name instead of failing.
            Fields[Regex.Match(Html, "name=\"([^\"]+)\" (checked=\"checked\" )?/></td><td>" + Regex.Escape(code) + "</td>").Groups[1].Value] = "on";
        }

        /// <summary>
        /// The text an input shows, disabled or not.
        /// </summary>
        public String Value(String name)
        {
            Match input = Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            // Reads the decoded Html, so disabled inputs are found too; a missing input or value
            // attribute gives "".
            return Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        public bool Disabled(String name)
        {
            // Looks for disabled= after the name attribute within the same input or select tag.
            return Regex.IsMatch(Html, "<(input|select) [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*disabled=");
        }

        /// <summary>
        /// The cells of the grid row of that bill, or null when the grid doesn't show it.
        /// </summary>
        public List<String> Row(String code)
        {
            // The match starts at the code's own cell, so the list begins with the code and leaves
            // out the check box cell before it.
            Match row = Regex.Match(Html, "<td>" + Regex.Escape(code) + "</td>(.*?)</tr>", RegexOptions.Singleline);
            return row.Success ? Regex.Matches(row.Value, "<td>(.*?)</td>").Select(m => m.Groups[1].Value).ToList() : null;
        }

        public List<String> Alerts
        {
            // MessageBox.Show writes each message in double quotes with JavaScript escapes, which
            // Regex.Unescape turns back into plain text.
            get { return Regex.Matches(Html, "alert\\(\"(.*?)\"\\);").Select(m => Regex.Unescape(m.Groups[1].Value)).ToList(); }
        }

        public bool DialogShown
        {
            // The dialog counts as shown unless the div with id dialogForm carries display:none,
            // so a page without that div also counts as shown.
            get { return !Regex.IsMatch(Html, "<div id=\"dialogForm\"[^>]*display:none"); }
        }
    }
}

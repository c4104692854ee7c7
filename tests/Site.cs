using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;

// the tests share one site and one database: one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GIM.Tests
{
    /// <summary>
    /// A browser session on the running site: cookies, the Windows user as a Basic header,
    /// the form's hidden fields and postbacks.
    /// </summary>
    public class Site
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("GIM_URL") ?? "http://127.0.0.1:8080/";
        readonly HttpClient client;
        public string Html { get; private set; } = "";
        public Uri Url { get; private set; }

        public Site(string windowsUser = "GIM\\admin")
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            client = new HttpClient(handler) { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(3) };
            // a browser: the site then renders its client-side validators, as users get them
            client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36");
            if (windowsUser != null)
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(windowsUser + ":x")));
        }

        public HttpResponseMessage Response { get; private set; }

        public string Get(string url)
        {
            return Keep(client.GetAsync(url).Result);
        }

        /// <summary>posts the current form back with the given control values (name=value)</summary>
        public string Post(params string[] fields)
        {
            var form = Fields();
            foreach (var f in fields)
            {
                int i = f.IndexOf('=');
                form[f.Substring(0, i)] = f.Substring(i + 1);
            }
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            // encoded here: FormUrlEncodedContent refuses values over 64K (a large view state)
            string body = string.Join("&", form.Select(kv => WebUtility.UrlEncode(kv.Key) + "=" + WebUtility.UrlEncode(kv.Value)));
            return Keep(client.PostAsync(new Uri(Url, action), new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result);
        }

        /// <summary>a postback raised by a control, as __doPostBack does</summary>
        public string PostBack(string eventTarget, string argument = "", params string[] fields)
        {
            return Post(new[] { "__EVENTTARGET=" + eventTarget, "__EVENTARGUMENT=" + argument }.Concat(fields).ToArray());
        }

        /// <summary>the form's inputs with their current values (text, hidden, checked boxes, selected options)</summary>
        public Dictionary<string, string> Fields()
        {
            var d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type").ToLower();
                if (name == "" || type == "submit" || type == "image" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
                // a box without a value attribute is posted as "on", as a browser does
                d[name] = type == "checkbox" && !tag.Contains(" value=") ? "on" : WebUtility.HtmlDecode(Attr(tag, "value"));
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var sel = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                var first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (!first.Success) continue; // a list without options is not posted
                if (!sel.Success && Regex.IsMatch(m.Value, "^<select[^>]*\\smultiple")) continue; // nor a multiple list with nothing selected
                string v = sel.Success ? sel.Groups[1].Value + sel.Groups[2].Value : first.Groups[1].Value;
                d[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(v);
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                d[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "^\r?\n", "")); // a browser drops the first newline
            return d;
        }

        /// <summary>the name attribute of the element whose id ends with the given id</summary>
        public string NameOf(string id)
        {
            var m = Regex.Match(Html, "<[^>]*id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>");
            return WebUtility.HtmlDecode(Attr(m.Value, "name"));
        }

        static string Attr(string tag, string attr)
        {
            return Regex.Match(tag, "\\s" + attr + "=\"([^\"]*)\"").Groups[1].Value;
        }

        string Keep(HttpResponseMessage r)
        {
            // redirects followed here: the client drops the Basic header on its own redirects
            for (int i = 0; i < 10 && (int)r.StatusCode >= 301 && (int)r.StatusCode <= 303; i++)
                r = client.GetAsync(new Uri(r.RequestMessage.RequestUri, r.Headers.Location)).Result;
            Response = r;
            Url = r.RequestMessage.RequestUri;
            Html = r.Content.ReadAsStringAsync().Result;
            return Html;
        }
    }
}

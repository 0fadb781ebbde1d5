using System.Net;
using System.Text.RegularExpressions;

namespace Lottery.Tests;

/// <summary>
/// A browser for the tests: keeps cookies, and posts a page back as a browser would, with every
/// field of the page's form (__VIEWSTATE and __EVENTVALIDATION among them) and the clicked button.
/// </summary>
public sealed class Browser
{
    private readonly HttpClient mHttp;
    private string mUrl;
    public string Html { get; set; } = "";
    public HttpStatusCode Status { get; private set; }
    public string Location { get; private set; }

    public Browser(string baseUrl)
    {
        mHttp = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(baseUrl) };
    }

    public string Get(string url, string referrer = null) => Send(new HttpRequestMessage(HttpMethod.Get, url) { Headers = { Referrer = referrer == null ? null : new Uri(referrer) } });

    /// <summary>Posts the current page's form back, with fields overriding or adding values.</summary>
    public string Post(params (string Name, string Value)[] fields)
    {
        Dictionary<string, string> vForm = new();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>|<textarea\b[^>]*>[^<]*|<select\b[^>]*>.*?</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            string vName = Attr(m.Value, "name");
            string vType = (Attr(m.Value, "type") ?? "text").ToLower();
            if (vName == null || vType == "submit" || vType == "button" || (vType == "checkbox" && !m.Value.Contains("checked"))) continue;
            if (m.Value.StartsWith("<textarea", StringComparison.OrdinalIgnoreCase)) vForm[vName] = WebUtility.HtmlDecode(m.Value[(m.Value.IndexOf('>') + 1)..].TrimStart('\r', '\n'));
            else if (m.Value.StartsWith("<select", StringComparison.OrdinalIgnoreCase)) vForm[vName] = Attr(Regex.Match(m.Value, "<option selected[^>]*>").Value, "value");
            else vForm[vName] = vType == "checkbox" ? "on" : Attr(m.Value, "value") ?? "";
        }
        foreach (var (vName, vValue) in fields)
        {
            if (vValue == null) vForm.Remove(vName); else vForm[vName] = vValue;
        }
        string vAction = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(mHttp.BaseAddress, mUrl), vAction)) { Content = new FormUrlEncodedContent(vForm) });
    }

    /// <summary>Posts the current page back by clicking the button named buttonName.</summary>
    public string Click(string buttonName, params (string Name, string Value)[] fields)
    {
        string vButton = Regex.Match(Html, "<input[^>]*name=\"" + buttonName + "\"[^>]*>").Value;
        return Post(fields.Append((buttonName, Attr(vButton, "value"))).ToArray());
    }

    public void Login(string adminId = "admin", string password = "admin888")
    {
        Get("/Default.aspx");
        Click("ButLogin", ("TxtAdminId", adminId), ("TxtPassword", password));
    }

    /// <summary>The value of a form field of the current page, as the browser shows it.</summary>
    public string Field(string name)
    {
        string vInput = Regex.Match(Html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value;
        return WebUtility.HtmlDecode(Attr(vInput, "value") ?? "");
    }

    private string Send(HttpRequestMessage request)
    {
        mUrl = request.RequestUri.ToString();
        HttpResponseMessage vResponse = mHttp.Send(request);
        Status = vResponse.StatusCode;
        Location = vResponse.Headers.Location?.ToString();
        Html = vResponse.Content.ReadAsStringAsync().Result;
        return Html;
    }

    private static string Attr(string tag, string name)
    {
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }
}

/*
 * Checks the login flow. The seeded admin is redirected to a menu whose current item carries
 * ClickChipChooseClose. A wrong password stays on the login page with an error and makes no
 * session. Admin pages redirect to /Default.aspx without a login.
 */
using System.Net;
using Xunit;

namespace Lottery.Tests;

[Collection("site")]
public sealed class LoginTests(SiteFixture site)
{
    [Fact]
    public void SeededAdministratorLogsInAndReachesTheMenuWithItsItemMarked()
    {
        Browser vBrowser = site.Browser();
        vBrowser.Login();
        // A successful login answers 302 Found, and the menu is at the Location header.
        Assert.Equal(HttpStatusCode.Found, vBrowser.Status);
        vBrowser.Get(vBrowser.Location);
        Assert.Contains("<span id=\"MenuToolsBar1_LabGameCaption\">开奖管理</span>", vBrowser.Html);
        Assert.Matches("id=\"MenuToolsBar1_D3WebAwardNext\" href=\"WebOter/WebAwardNext.aspx\\?gt=d3\" class=\"ClickChipChooseClose\"", vBrowser.Html);
        Assert.Contains("href=\"WebOter/ztoday_chip_list.aspx?gt=p3\">", vBrowser.Html);
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=d3");
        Assert.Equal(HttpStatusCode.OK, vBrowser.Status);
    }

    [Fact]
    public void WrongPasswordIsRefusedAndSetsNoSession()
    {
        Browser vBrowser = site.Browser();
        vBrowser.Login("admin", "wrong");
        Assert.Equal(HttpStatusCode.OK, vBrowser.Status);
        Assert.Contains("帐号或密码错误", vBrowser.Html);
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=d3");
        // No session was made, so the admin page sends the browser back to the login page.
        Assert.Equal(HttpStatusCode.Found, vBrowser.Status);
        Assert.EndsWith("/Default.aspx", vBrowser.Location);
    }

    [Fact]
    public void AdminPageWithoutLoginGoesToTheLoginPage()
    {
        Browser vBrowser = site.Browser();
        vBrowser.Get("/adminZ/WebOter/webstartwin.aspx?gt=p3");
        Assert.Equal(HttpStatusCode.Found, vBrowser.Status);
        Assert.EndsWith("/Default.aspx", vBrowser.Location);
    }
}

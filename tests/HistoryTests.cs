/*
 * Checks the draw history list WebWinResult and the manual entry page webAwardRecordAdd_Sd against
 * rows seeded straight into the NoKJ tables. Tests log in as hist of company H01, and they seed
 * rows of other companies to show the list filters by company. History names each row "N" plus its
 * number, which lets Names read the periods back in page order. Deletes are postbacks whose target
 * is "UserDel" plus the row's UserId. DeleteIsRefusedInDemoMode edits the copied site's web.config
 * and restores it in finally.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lottery.Tests;

[Collection("site")]
public sealed class HistoryTests(SiteFixture site)
{
    private static readonly string Yy = DateTime.UtcNow.AddHours(8).ToString("yy");

    private Browser LoggedInH01()
    {
        // INSERT OR IGNORE lets every test call this again once the user exists.
        site.Sql("INSERT OR IGNORE INTO AdminUser VALUES ('hist', 'pw', '历史', '0', '0', 'H01', '1', '1', 'H01');");
        Browser vBrowser = site.Browser();
        vBrowser.Login("hist", "pw");
        return vBrowser;
    }

    /// <summary>
    /// digits needs at least three characters; the first three fill TmZma, TmZmb and TmZmc.
    /// </summary>
    private static string History(string game, int tmNo, string digits, string coNo = "H01") =>
        $"INSERT INTO {game}NoKJ (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc, ManageName, ManageDate, CONO) " +
        $"VALUES ('{tmNo}', '2026-04-01 21:15', 'N{tmNo}', '{digits[0]}', '{digits[1]}', '{digits[2]}', 'hist', '2026-04-01 21:20', '{coNo}');";

    /// <summary>
    /// Matches cells whose text is N plus digits, e.g. "&gt;N27012&lt;" gives "27012".
    /// </summary>
    private static string[] Names(string html) => Regex.Matches(html, ">N(\\d+)<").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void HistoryListsNewestFirstTenToAPageWithAddLinkAndDeleteButtons()
    {
        // Twelve H01 rows, 27001 to 27012, plus one H02 row that must not be listed.
        site.Sql(string.Concat(Enumerable.Range(27001, 12).Select(n => History("P3", n, "123"))) + History("P3", 27100, "123", "H02"));
        Browser vBrowser = LoggedInH01();
        vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=p3");
        // Page 1 holds the ten newest, 27012 down to 27003; the remaining two make page 2.
        Assert.Equal(Enumerable.Range(27003, 10).Reverse().Select(n => n.ToString()), Names(vBrowser.Html));
        Assert.Contains("<span id=\"ContSumPage\">2</span>", vBrowser.Html);
        Assert.Contains("id=\"CmdAddWinResul\"", vBrowser.Html);
        Assert.Equal(10, Regex.Matches(vBrowser.Html, ">删除</a>").Count);
        vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=p3&Pageid=2");
        Assert.Equal(new[] { "27002", "27001" }, Names(vBrowser.Html));
    }

    [Fact]
    public void PublicViewOfACompanyShowsItsHistoryWithoutLoginOrDelete()
    {
        site.Sql(History("D3", 27200, "950", "H03"));
        Browser vBrowser = site.Browser();
        vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=d3&CoNo=H03");
        Assert.Equal(HttpStatusCode.OK, vBrowser.Status);
        Assert.Equal(new[] { "27200" }, Names(vBrowser.Html));
        Assert.DoesNotContain("删除", vBrowser.Html);
        Assert.DoesNotContain("CmdAddWinResul", vBrowser.Html);
    }

    [Fact]
    public void DeleteRemovesTheRowButIsRefusedWhileBetsOrManagedBetsOfThePeriodExist()
    {
        // 28002 has a bet in D3Win and 28003 has a D3WinManage row; 28001 has neither.
        site.Sql(History("D3", 28001, "111") + History("D3", 28002, "222") + History("D3", 28003, "333") +
            "INSERT INTO D3Win (tmDateNo, CoNo, class_id) VALUES ('28002', 'H01', 'H01'); INSERT INTO D3WinManage VALUES ('H01', '28003');");
        Browser vBrowser = LoggedInH01();
        vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=d3");
        foreach (int vTmNo in new[] { 28002, 28003 })
        {
            vBrowser.Post(("__EVENTTARGET", "UserDel" + site.Sql($"SELECT UserId FROM D3NoKJ WHERE TmNo = '{vTmNo}'")));
            Assert.Contains("本期已有投注金额", vBrowser.Html);
        }
        vBrowser.Post(("__EVENTTARGET", "UserDel" + site.Sql("SELECT UserId FROM D3NoKJ WHERE TmNo = '28001'")));
        Assert.Contains("删除完成", vBrowser.Html);
        Assert.DoesNotContain("N28001", vBrowser.Html);
        // Both refused rows remain; only 28001 is gone.
        Assert.Equal("28002,28003", site.Sql("SELECT group_concat(TmNo) FROM (SELECT TmNo FROM D3NoKJ WHERE CONO = 'H01' AND TmNo LIKE '2800%' ORDER BY TmNo)"));
    }

    [Fact]
    public void RecordAddNeedsThreeDigitsAndADateThenShowsTheDrawWithSumAndMarks()
    {
        Browser vBrowser = LoggedInH01();
        vBrowser.Get("/adminZ/WebOter/webAwardRecordAdd_Sd.aspx?gt=d3");
        (string, string)[] vFields = { ("Ttmwinno", "7"), ("Ttmwindate", "2026-05-01"), ("TtmwinName", "N" + Yy + "007"), ("TextBox1", "4"), ("TextBox2", "7") };
        // With only two digits entered, the record is refused.
        vBrowser.Click("TmOk", vFields.Append(("TmNoN", "2")).ToArray());
        Assert.Contains("请写入开奖号吗", vBrowser.Html);
        vFields = vFields.Append(("TextBox3", "2")).Append(("TmNoN", "3")).ToArray();
        // All three digits but an empty date is refused as well.
        vBrowser.Click("TmOk", vFields.Append(("Ttmwindate", "")).ToArray());
        Assert.Contains("提示信息！", vBrowser.Html);
        vBrowser.Click("TmOk", vFields);
        Assert.Contains("写入完成", vBrowser.Html);
        vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=d3");
        string vRow = Regex.Match(vBrowser.Html, "N" + Yy + "007<.*?</tr>", RegexOptions.Singleline).Value;
        // The new row shows 4, 7 and 2, their sum 13, and three marks.
        Assert.Matches(">4<.*>7<.*>2<.*>13<.*>单<.*>单<.*>双<", vRow.Replace("\n", ""));
    }
    [Fact]
    public void DeleteIsRefusedInDemoMode()
    {
        // Root is the temporary copy, so the edit reaches only the test site.
        string vConfig = Path.Combine(site.Root, "web.config");
        string vText = File.ReadAllText(vConfig);
        // The row has a bet, so once demo mode ends, deletion must fall back to the bet refusal.
        site.Sql(History("D3", 28101, "111") + "INSERT INTO D3Win (tmDateNo, CoNo, class_id) VALUES ('28101', 'H01', 'H01');");
        try
        {
            File.WriteAllText(vConfig, vText.Replace("\"SystemDemoMode\" value=\"0\"", "\"SystemDemoMode\" value=\"1\""));
            DeleteUntil("28101", "系统为演示");
        }
        finally
        {
            // Restoring in finally keeps a failed assertion from leaving the shared site in demo
            // mode.
            File.WriteAllText(vConfig, vText);
        }
        // Waits for the restored config, which also shows the row survived demo mode.
        DeleteUntil("28101", "本期已有投注金额");
    }

    /// <summary>Tries to delete the period's row until the answer says expected, while the site restarts on a changed web.config.</summary>
    private void DeleteUntil(string tmNo, string expected)
    {
        string vHtml = "";
        // Up to 120 tries 250 ms apart, about 30 seconds, stopping once the expected text appears.
        for (int i = 0; i < 120 && !vHtml.Contains(expected); i++)
        {
            Thread.Sleep(250);
            // Every try logs in afresh instead of reusing one session.
            Browser vBrowser = LoggedInH01();
            vBrowser.Get("/adminZ/WebOter/WebWinResult.aspx?gt=d3");
            vHtml = vBrowser.Post(("__EVENTTARGET", "UserDel" + site.Sql($"SELECT UserId FROM D3NoKJ WHERE TmNo = '{tmNo}'")));
        }
        Assert.Contains(expected, vHtml);
    }
}

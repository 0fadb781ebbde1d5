/*
 * Drives the draw admin pages of a running site through a Browser and checks each step by reading
 * the database back with site.Sql. A test first puts the C01 row of the game's NoWin table into a
 * known state with DrawRow and seeds bets with Bet. It then logs in and clicks buttons on
 * WebAwardNext, WebAwardDateSetup, webstartaward or webstartwin. The main cycle must run in order:
 * set the next period, enter and confirm three digits, then settle the bets. Each page refuses its
 * step until the one before it is done. All tests share one site and database through the "site"
 * collection, so they keep apart by game, period number and sysid.
 */
using System.Net;
using Xunit;

namespace Lottery.Tests;

[Collection("site")]
public sealed class DrawTests(SiteFixture site)
{
    /// <summary>
    /// Two-digit year in UTC+8, the prefix the pages put on short period numbers; in 2026 it is
    /// "26".
    /// </summary>
    private static readonly string Yy = DateTime.UtcNow.AddHours(8).ToString("yy");
    /// <summary>
    /// Form fields for a schedule period: dates plus hour and minute boxes for start, end and draw
    /// time. The end fields are joined into '2026-03-01 20:30', which
    /// DateSetupAddsAPeriodThenLoadsAndSavesItById looks up.
    /// </summary>
    private static readonly (string, string)[] PeriodTimes = { ("Ttmwinstart", "2026-03-01"), ("TtmwinstartTH", "08"), ("TtmwinstartTM", "00"), ("Ttmwinend", "2026-03-01"), ("TtmwinendTH", "20"), ("TtmwinendTM", "30"), ("TtmwindateTH", "21"), ("TtmwindateTM", "15") };

    /// <summary>
    /// Builds an UPDATE of the game's NoWin row for company C01. Digits are padded with three
    /// spaces, so a short or empty string still yields three characters. Marks are split on spaces
    /// into the three mark columns. For example, DrawRow("D3", "26100", 1, "472", 13, "dr dr sa")
    /// stores 4, 7 and 2, sum 13, and marks dr, dr and sa.
    /// </summary>
    private static string DrawRow(string game, string period, int state, string digits = "", int sum = 0, string marks = "   ") =>
        $"UPDATE {game}NoWin SET tmwinno = '{period}', WinState = {state}, TmZma = '{(digits + "   ")[0]}', TmZmb = '{(digits + "   ")[1]}', TmZmc = '{(digits + "   ")[2]}', " +
        $"TmZmSum = {sum}, TmZmAXa = '{marks.Split(' ')[0]}', TmZmBXa = '{marks.Split(' ')[1]}', TmZmCXa = '{marks.Split(' ')[2]}' WHERE CoNo = 'C01';".Replace("' '", "''");

    /// <summary>
    /// Inserts one bet of stake 10 at rate 9.5, so a winning bet pays 10 × 9.5 = 95.0. The value
    /// goes into tmno, tmnoMemo and tmnoValue, and the bet class into TmClassId. coNo and deleted
    /// let a test add bets of another company, or bets flagged by ManageDelete.
    /// </summary>
    private static string Bet(string game, int sysid, string period, int classId, string value, string coNo = "C01", int deleted = 0) =>
        $"INSERT INTO {game}Win (sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno, tmnoMemo, tmnoValue, tmje, TmTypePl, UserId, UserName, userDate, UserLevel, class_id, IpAddress, TmClassId, TmClassName, ManageDelete, CoNo) " +
        $"VALUES ({sysid}, '{period}', 't', 't', 0, '{value}', '{value}', '{value}', 10, 9.5, 'm1', 'member', '2026-12-14 10:00:00', 0, 'C01', '127.0.0.1', {classId}, 'c{classId}', {deleted}, '{coNo}');";

    /// <summary>
    /// New Browser logged in with Login()'s default account, which LoginTests shows reaching the
    /// admin menu.
    /// </summary>
    private Browser LoggedIn()
    {
        Browser vBrowser = site.Browser();
        vBrowser.Login();
        return vBrowser;
    }

    [Theory]
    [InlineData("d3")]
    [InlineData("p3")]
    public void NextPeriodDrawConfirmPayoutCycle(string game)
    {
        string vGame = game.ToUpper();
        // Each game gets its own period, e.g. 26071 for d3 and 26072 for p3 in 2026.
        string vPeriod = Yy + (game == "d3" ? "071" : "072");
        // WinState 2 marks period 26070 as settled; WebAwardNext only offers ButData in that
        // state.
        site.Sql(DrawRow(vGame, "26070", 2));
        Browser vBrowser = LoggedIn();

        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Matches("<span id=\"ServerDate\">\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d</span>", vBrowser.Html);
        Assert.Equal("26070", vBrowser.Field("Ttmwinno"));
        // Sends the period without year and leading zeros ("071" becomes "71"), so the page must
        // put the year back. ChkAutoextPlayWin is passed as null, and AutoextPlayWin is read back
        // as 0.
        vBrowser.Click("ButData", ("Ttmwinno", vPeriod[2..].TrimStart('0')), ("ChkAutoextPlayWin", null), ("TxtUrlWinNoInfo", "http://example.invalid/kj"));
        Assert.Contains("下期开奖信息设置完成", vBrowser.Html);
        // Saving the next period resets WinState to 0 and empties the digits, as the trailing
        // empty TmZma shows.
        Assert.Equal(vPeriod + "|0|0|1|http://example.invalid/kj|", site.Sql($"SELECT tmwinno, WinState, AutoextPlayWin, AutoextClearZreo, UrlWinNoInfo, TmZma FROM {vGame}NoWin WHERE CoNo = 'C01'"));
        // Bet 701 takes the full number 472 in class 1; bet 702 takes 5 in class 2 and must lose.
        site.Sql(Bet(vGame, 701, vPeriod, 1, "472") + Bet(vGame, 702, vPeriod, 2, "5"));

        vBrowser.Get("/adminZ/WebOter/webstartaward.aspx?gt=" + game);
        // Each ball click saves one digit at once. After three clicks the row holds sum 4 + 7 + 2
        // = 13 and the marks, while WinState stays 0 until TmOk.
        foreach (string vBall in new[] { "Ball4", "Ball7", "Ball2" }) vBrowser.Click(vBall);
        Assert.Contains("特号为：472", vBrowser.Html);
        Assert.Equal("4|7|2|13|dr|dr|sa|0", site.Sql($"SELECT TmZma, TmZmb, TmZmc, TmZmSum, TmZmAXa, TmZmBXa, TmZmCXa, WinState FROM {vGame}NoWin WHERE CoNo = 'C01'"));
        // TmOk confirms the draw: WinState becomes 1, a NoKJ row with the digits is written, and
        // the confirm button disappears.
        vBrowser.Click("TmOk");
        Assert.Contains("开奖结果完成！可以进行计算派奖", vBrowser.Html);
        Assert.DoesNotContain("name=\"TmOk\"", vBrowser.Html);
        Assert.Equal("4|7|2|1", site.Sql($"SELECT TmZma, TmZmb, TmZmc, (SELECT WinState FROM {vGame}NoWin WHERE CoNo = 'C01') FROM {vGame}NoKJ WHERE TmNo = '{vPeriod}'"));

        // With WinState 1 the next period cannot be saved until payout has run, so ButData is
        // absent.
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Contains("未进行计算派奖！不能保存下一期设置", vBrowser.Html);
        Assert.DoesNotContain("name=\"ButData\"", vBrowser.Html);

        vBrowser.Get("/adminZ/WebOter/webstartwin.aspx?gt=" + game);
        // Settles both bets: 701 wins 95.0, 702 gets 0.0, and both get manageover 1. The draw row
        // moves to WinState 2 with the acting admin recorded.
        vBrowser.Click("ButDataWin");
        Assert.Contains("计算/派奖完成", vBrowser.Html);
        Assert.Equal("701|95.0|1\n702|0.0|1", site.Sql($"SELECT sysid, tmwinje, manageover FROM {vGame}Win WHERE sysid IN (701, 702) ORDER BY sysid"));
        Assert.Equal("2|admin", site.Sql($"SELECT WinState, Manageid FROM {vGame}NoWin WHERE CoNo = 'C01'"));

        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Contains("name=\"ButData\"", vBrowser.Html);
    }
    [Fact]
    public void SaveMessageStoresTheTwoMemosOnly()
    {
        // The message save must leave period 26080 alone, even though Ttmwinno 99 is posted with
        // it.
        site.Sql(DrawRow("D3", "26080", 0));
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=d3", "http://127.0.0.1/adminZ/Menu.aspx?name=O'Brien");
        Assert.Contains("document.location='http://127.0.0.1/adminZ/Menu.aspx?name=O\\u0027Brien'", WebUtility.HtmlDecode(vBrowser.Html));
        vBrowser.Click("ButEssage", ("Ttmwinno", "99"), ("Ttmwinmemo", "公告一"), ("TtmManageMemo", "管理二"));
        Assert.Contains("信息设置完成", vBrowser.Html);
        Assert.Equal("26080|公告一|管理二", site.Sql("SELECT tmwinno, tmwinmemo, tmManageMemo FROM D3NoWin WHERE CoNo = 'C01'"));
    }

    [Fact]
    public void PeriodNumberUnderFourDigitsGetsTheYearInFront()
    {
        site.Sql(DrawRow("P3", "26080", 0));
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=p3");
        // "5" has fewer than four digits, so the page prefixes the year and pads it to three
        // digits: 26005 in 2026.
        vBrowser.Click("ButData", ("Ttmwinno", "5"));
        Assert.Equal(Yy + "005", vBrowser.Field("Ttmwinno"));
        // A five-digit number is stored unchanged.
        vBrowser.Click("ButData", ("Ttmwinno", "12345"));
        Assert.Equal("12345", site.Sql("SELECT tmwinno FROM P3NoWin WHERE CoNo = 'C01'"));
    }

    [Fact]
    public void ScheduleDeleteLinkDeletesOnlyTheCompanysRow()
    {
        // Row 501 belongs to C01, row 502 to C02.
        site.Sql("INSERT INTO D3NoDate (SysId, tmwinno, tmwindate, tmwinName, tmwinstart, tmwinzmend, tmwinend, CoNo, ManageName, WinState) VALUES " +
            "(501, '26501', '2026-02-01 21:15', 'n501', '2026-02-01 08:00', '2026-02-01 20:00', '2026-02-01 20:00', 'C01', 'admin', 0), " +
            "(502, '26502', '2026-02-02 21:15', 'n502', '2026-02-02 08:00', '2026-02-02 20:00', '2026-02-02 20:00', 'C02', 'admin', 0);");
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=d3");
        Assert.Contains("javascript:del_WinNoRow('501')", vBrowser.Html);
        vBrowser.Post(("DelWinNoRow", "501"));
        Assert.DoesNotContain("row_501", vBrowser.Html);
        // Posting the other company's id must leave its row in place.
        vBrowser.Post(("DelWinNoRow", "502"));
        // Only 502 remains: 501 was deleted and the C02 row survived.
        Assert.Equal("502", site.Sql("SELECT group_concat(SysId) FROM D3NoDate WHERE SysId IN (501, 502)"));
    }

    [Fact]
    public void DateSetupAddsAPeriodThenLoadsAndSavesItById()
    {
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/WebAwardDateSetup.aspx?gt=p3");
        // A fresh form preloads the year as the period and today's date in UTC+8.
        Assert.Equal(Yy, vBrowser.Field("Ttmwinno"));
        Assert.Equal(DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-dd"), vBrowser.Field("Ttmwindate"));
        // Posting 42 stores the period as the year followed by "042".
        vBrowser.Click("ButData", PeriodTimes.Append(("Ttmwinno", "42")).Append(("TtmwinName", "三月一日")).ToArray());
        Assert.Contains("设置完成", vBrowser.Html);
        string vId = site.Sql($"SELECT SysId FROM P3NoDate WHERE tmwinno = '{Yy}042' AND tmwinend = '2026-03-01 20:30' AND CoNo = 'C01'");

        // Loading by id fills the form from that row, and saving again updates it in place, so the
        // count stays 1.
        vBrowser.Get("/adminZ/WebOter/WebAwardDateSetup.aspx?gt=p3&id=" + vId);
        Assert.Equal("三月一日", vBrowser.Field("TtmwinName"));
        Assert.Equal("30", vBrowser.Field("TtmwinendTM"));
        vBrowser.Click("ButData", ("TtmwinName", "改名"));
        Assert.Equal("改名|1", site.Sql($"SELECT tmwinName, count(*) FROM P3NoDate WHERE tmwinno = '{Yy}042'"));
        // A non-numeric period is rejected with an alert.
        vBrowser.Click("ButData", ("Ttmwinno", "abc"));
        Assert.Contains("alert('错误信息！", vBrowser.Html);
    }

    [Fact]
    public void BallEntrySavesPartialDigitsCancelTakesTheLastBackAndOkRefusesAnEmptyDigit()
    {
        site.Sql(DrawRow("D3", "26090", 0));
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/webstartaward.aspx?gt=d3");
        vBrowser.Click("Ball3");
        vBrowser.Click("Ball8");
        // Two clicks save two digits; the third stays empty.
        Assert.Equal("3|8|", site.Sql("SELECT TmZma, TmZmb, TmZmc FROM D3NoWin WHERE CoNo = 'C01'"));
        // TmCancel takes back the last digit, 8, emptying TextBox2.
        vBrowser.Click("TmCancel");
        Assert.Equal("", vBrowser.Field("TextBox2"));
        // With a digit missing TmOk refuses: WinState stays 0 and no NoKJ row is written.
        vBrowser.Click("TmOk");
        Assert.Contains("开奖结果不能有存在空", vBrowser.Html);
        Assert.Equal("0|0", site.Sql("SELECT WinState, (SELECT count(*) FROM D3NoKJ WHERE TmNo = '26090') FROM D3NoWin WHERE CoNo = 'C01'"));
    }

    [Fact]
    public void PayoutSettlesEachBetClassByItsDrawValue()
    {
        site.Sql(DrawRow("D3", "26100", 1, "472", 13, "dr dr sa"));
        // Index i holds the winning value for bet class i + 1: the full number, each digit, the
        // sum, then the three marks. vLosers holds a losing value for each class, including 274,
        // which has the right digits in the wrong order.
        string[] vWinners = { "472", "4", "7", "2", "13", "dr", "dr", "sa" };
        string[] vLosers = { "274", "5", "1", "3", "12", "sa", "sa", "dr" };
        string vBets = "";
        for (int i = 0; i < 8; i++) vBets += Bet("D3", 810 + i, "26100", i + 1, vWinners[i]) + Bet("D3", 820 + i, "26100", i + 1, vLosers[i]);
        // Bet 830 is for another period, 831 for company C02, and 832 is flagged ManageDelete.
        // Payout must leave all three untouched.
        site.Sql(vBets + Bet("D3", 830, "26099", 1, "472") + Bet("D3", 831, "26100", 1, "472", "C02") + Bet("D3", 832, "26100", 1, "472", "C01", 1));
        Browser vBrowser = LoggedIn();
        vBrowser.Get("/adminZ/WebOter/webstartwin.aspx?gt=d3");
        vBrowser.Click("ButDataWin");
        // All eight winners pay 95 each, 8 × 95 = 760.0.
        Assert.Equal("8|760.0|1", site.Sql("SELECT count(*), sum(tmwinje), min(manageover) FROM D3Win WHERE sysid BETWEEN 810 AND 817 AND tmwinje = 95"));
        Assert.Equal("8|0.0|1", site.Sql("SELECT count(*), sum(tmwinje), min(manageover) FROM D3Win WHERE sysid BETWEEN 820 AND 827"));
        Assert.Equal("0.0|0", site.Sql("SELECT sum(tmwinje), sum(manageover) FROM D3Win WHERE sysid BETWEEN 830 AND 832"));
    }

    [Fact]
    public void NoPayoutUnlessTheDrawRowIsDrawnForTheSessionsPeriod()
    {
        site.Sql(DrawRow("P3", "26110", 1, "111", 3, "sa sa sa") + Bet("P3", 840, "26110", 2, "1"));
        Browser vBrowser = LoggedIn();
        // The page is loaded while the row holds period 26110 with WinState 1; both values are
        // changed before the clicks.
        vBrowser.Get("/adminZ/WebOter/webstartwin.aspx?gt=p3");
        // An unconfirmed draw makes the payout refuse.
        site.Sql("UPDATE P3NoWin SET WinState = 0 WHERE CoNo = 'C01'");
        vBrowser.Click("ButDataWin");
        Assert.Contains("计算/派奖未完成", vBrowser.Html);
        // Confirmed again, but for a different period than at load, which is also refused.
        site.Sql("UPDATE P3NoWin SET WinState = 1, tmwinno = '26111' WHERE CoNo = 'C01'");
        vBrowser.Click("ButDataWin");
        Assert.Contains("计算/派奖未完成", vBrowser.Html);
        // The bet stayed unsettled and WinState stayed 1.
        Assert.Equal("0|0.0|1", site.Sql("SELECT manageover, tmwinje, (SELECT WinState FROM P3NoWin WHERE CoNo = 'C01') FROM P3Win WHERE sysid = 840"));
    }

    [Fact]
    public void AdministratorWhoseLevelIsNotZeroIsSentBackAndChangesNothingByPosting()
    {
        // Adds agent1 for C01, plus a P3 draw row for 26120 with digits 555 and WinState 0.
        site.Sql("INSERT OR IGNORE INTO AdminUser VALUES ('agent1', 'pw1', '代理', '1', '0', 'C01', '1', '1', 'C01');" + DrawRow("P3", "26120", 0, "555", 15, "sa sa sa"));
        Browser vAdmin = LoggedIn();
        Browser vBrowser = site.Browser();
        vBrowser.Login("agent1", "pw1");
        foreach (var (vPage, vButton) in new[] { ("WebAwardNext", "ButData"), ("WebAwardDateSetup", "ButData"), ("webstartaward", "Ball3"), ("webstartaward", "TmOk"), ("webstartwin", "ButDataWin") })
        {
            // The admin loads webstartwin with a confirmed draw, so the form taken from it carries
            // the payout button.
            if (vPage == "webstartwin") site.Sql("UPDATE P3NoWin SET WinState = 1 WHERE CoNo = 'C01'");
            vAdmin.Get("/adminZ/WebOter/" + vPage + ".aspx?gt=p3");
            vBrowser.Get("/adminZ/WebOter/" + vPage + ".aspx?gt=p3");
            Assert.StartsWith("<script>history.back()</script>", vBrowser.Html);
            // Gives the agent's browser the admin's form, so the click posts a full form under the
            // agent's session.
            vBrowser.Html = vAdmin.Html;
            vBrowser.Click(vButton, PeriodTimes.Append(("Ttmwinno", "777")).ToArray());
        }
        // Nothing changed: the period is still 26120, the first digit is still 5 rather than
        // Ball3's 3, TmOk wrote no NoKJ row, and no schedule row ends in 777. WinState 1 comes
        // from the loop's own update.
        Assert.Equal("26120|5|1|0|0", site.Sql("SELECT tmwinno, TmZma, WinState, (SELECT count(*) FROM P3NoKJ WHERE TmNo = '26120'), (SELECT count(*) FROM P3NoDate WHERE tmwinno LIKE '%777') FROM P3NoWin WHERE CoNo = 'C01'"));
    }
}

using System.Net;
using Xunit;

namespace Lottery.Tests;

[Collection("site")]
public sealed class DrawTests(SiteFixture site)
{
    private static readonly string Yy = DateTime.UtcNow.AddHours(8).ToString("yy");

    private static string DrawRow(string game, string period, int state, string digits = "", int sum = 0, string marks = "   ") =>
        $"UPDATE {game}NoWin SET tmwinno = '{period}', WinState = {state}, TmZma = '{(digits + "   ")[0]}', TmZmb = '{(digits + "   ")[1]}', TmZmc = '{(digits + "   ")[2]}', " +
        $"TmZmSum = {sum}, TmZmAXa = '{marks.Split(' ')[0]}', TmZmBXa = '{marks.Split(' ')[1]}', TmZmCXa = '{marks.Split(' ')[2]}' WHERE CoNo = 'C01';".Replace("' '", "''");

    private static string Bet(string game, int sysid, string period, int classId, string value, string coNo = "C01", int deleted = 0) =>
        $"INSERT INTO {game}Win (sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno, tmnoMemo, tmnoValue, tmje, TmTypePl, UserId, UserName, userDate, UserLevel, class_id, IpAddress, TmClassId, TmClassName, ManageDelete, CoNo) " +
        $"VALUES ({sysid}, '{period}', 't', 't', 0, '{value}', '{value}', '{value}', 10, 9.5, 'm1', 'member', '2026-12-14 10:00:00', 0, 'C01', '127.0.0.1', {classId}, 'c{classId}', {deleted}, '{coNo}');";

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
        string vPeriod = Yy + (game == "d3" ? "071" : "072");
        site.Sql(DrawRow(vGame, "26070", 2));
        Browser vBrowser = LoggedIn();

        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Matches("<span id=\"ServerDate\">\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d</span>", vBrowser.Html);
        Assert.Equal("26070", vBrowser.Field("Ttmwinno"));
        vBrowser.Click("ButData", ("Ttmwinno", vPeriod[2..].TrimStart('0')), ("ChkAutoextPlayWin", null), ("TxtUrlWinNoInfo", "http://example.invalid/kj"));
        Assert.Contains("下期开奖信息设置完成", vBrowser.Html);
        Assert.Equal(vPeriod + "|0|0|1|http://example.invalid/kj|", site.Sql($"SELECT tmwinno, WinState, AutoextPlayWin, AutoextClearZreo, UrlWinNoInfo, TmZma FROM {vGame}NoWin WHERE CoNo = 'C01'"));
        site.Sql(Bet(vGame, 701, vPeriod, 1, "472") + Bet(vGame, 702, vPeriod, 2, "5"));

        vBrowser.Get("/adminZ/WebOter/webstartaward.aspx?gt=" + game);
        foreach (string vBall in new[] { "Ball4", "Ball7", "Ball2" }) vBrowser.Click(vBall);
        Assert.Contains("特号为：472", vBrowser.Html);
        Assert.Equal("4|7|2|13|dr|dr|sa|0", site.Sql($"SELECT TmZma, TmZmb, TmZmc, TmZmSum, TmZmAXa, TmZmBXa, TmZmCXa, WinState FROM {vGame}NoWin WHERE CoNo = 'C01'"));
        vBrowser.Click("TmOk");
        Assert.Contains("开奖结果完成！可以进行计算派奖", vBrowser.Html);
        Assert.DoesNotContain("name=\"TmOk\"", vBrowser.Html);
        Assert.Equal("4|7|2|1", site.Sql($"SELECT TmZma, TmZmb, TmZmc, (SELECT WinState FROM {vGame}NoWin WHERE CoNo = 'C01') FROM {vGame}NoKJ WHERE TmNo = '{vPeriod}'"));

        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Contains("未进行计算派奖！不能保存下一期设置", vBrowser.Html);
        Assert.DoesNotContain("name=\"ButData\"", vBrowser.Html);

        vBrowser.Get("/adminZ/WebOter/webstartwin.aspx?gt=" + game);
        vBrowser.Click("ButDataWin");
        Assert.Contains("计算/派奖完成", vBrowser.Html);
        Assert.Equal("701|95.0|1\n702|0.0|1", site.Sql($"SELECT sysid, tmwinje, manageover FROM {vGame}Win WHERE sysid IN (701, 702) ORDER BY sysid"));
        Assert.Equal("2|admin", site.Sql($"SELECT WinState, Manageid FROM {vGame}NoWin WHERE CoNo = 'C01'"));

        vBrowser.Get("/adminZ/WebOter/WebAwardNext.aspx?gt=" + game);
        Assert.Contains("name=\"ButData\"", vBrowser.Html);
    }
}

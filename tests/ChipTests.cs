/*
 * Tests of the bet list and bet editing pages. Each test seeds rows through site.Sql, signs in
 * through Browser, and checks both the returned HTML and the stored columns. The tests share one
 * site and database through the "site" collection, so each uses its own sysid range and
 * administrator ids.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Lottery.Tests;

[Collection("site")]
public sealed class ChipTests(SiteFixture site)
{
    /// <summary>
    /// One open D3Win or P3Win bet for period 26300: class 2, type 21, number '1', odds 9.5 and
    /// user 'm'+sysid. level sets UserLevel, and tmje sets the stake.
    /// </summary>
    private static string Bet(string game, int sysid, int level, int tmje, string classId = "Z01A", string coNo = "Z01") =>
        $"INSERT INTO {game}Win (sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno, tmnoMemo, tmnoValue, tmje, TmTypePl, UserId, UserName, userDate, UserLevel, class_id, IpAddress, TmClassId, TmClassName, CoNo) " +
        $"VALUES ({sysid}, '26300', '21', '百位1', 0, '1', '百位1', '1', {tmje}, 9.5, 'm{sysid}', 'member', '2026-12-14 10:00:00', {level}, '{classId}', '127.0.0.1', 2, '百位', '{coNo}');";

    private Browser LoggedIn(string adminId, string editChip = "1", string chipList = "1")
    {
        // INSERT OR IGNORE lets tests reuse an id, but a second call with the same id keeps the
        // first row's rights.
        site.Sql($"INSERT OR IGNORE INTO AdminUser VALUES ('{adminId}', 'pw', '注单', '0', '0', 'Z01', '{editChip}', '{chipList}', 'Z01');");
        Browser vBrowser = site.Browser();
        vBrowser.Login(adminId, "pw");
        return vBrowser;
    }

    /// <summary>
    /// The digits after each "ChipId=" that ends in a quote, in page order.
    /// </summary>
    private static string[] ChipIds(string html) => Regex.Matches(html, "ChipId=(\\d+)'").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Joins the count and the two amount cells of the row captioned caption with "|". Skip(1)
    /// drops the whole-match group.
    /// </summary>
    private static string Totals(string html, string caption) =>
        string.Join("|", Regex.Match(html, caption + "</P></td><td colspan=\"5\"><P   align=\"right\">(\\d+)</P></td><td><P   align=\"right\">([\\d.]*)</P></td><td><P   align=\"right\">([\\d.]*)</P>").Groups.Values.Skip(1));

    [Fact]
    public void TodaysBetsListTheCompanysClassNewestFirstWithPageSubtotalAndOverallTotal()
    {
        // Bets 900 to 911 have stakes 1 to 12 and UserLevel i % 4. Bets 920 to 923 each fall
        // outside the list in a different way: another class, another company, deleted, or
        // settled.
        site.Sql(string.Concat(Enumerable.Range(0, 12).Select(i => Bet("D3", 900 + i, i % 4, i + 1))) + Bet("D3", 920, 0, 50, "Y01") + Bet("D3", 921, 0, 50, "Z01A", "Z09") + Bet("D3", 922, 0, 50) + Bet("D3", 923, 0, 50) +
            "UPDATE D3Win SET ManageDelete = 1 WHERE sysid = 922; UPDATE D3Win SET manageover = 1, tmwinje = 475 WHERE sysid = 923;");
        Browser vBrowser = LoggedIn("chips");
        vBrowser.Get("/adminZ/WebOter/ztoday_chip_list.aspx?gt=d3");
        // The first page shows ten bets, newest sysid first: 911 down to 902.
        Assert.Equal(Enumerable.Range(902, 10).Reverse().Select(n => n.ToString()), ChipIds(vBrowser.Html));
        Assert.Contains("show_more('TmClassId=2&ChipId=911')", vBrowser.Html);
        // Stakes 3 to 12 sum to 75. All twelve stakes sum to 78.
        Assert.Equal("10|75|0", Totals(vBrowser.Html, "小计"));
        Assert.Equal("12|78|0", Totals(vBrowser.Html, "总计"));
        vBrowser.Get("/adminZ/WebOter/ztoday_chip_list.aspx?gt=d3&Pageid=2");
        Assert.Equal(new[] { "901", "900" }, ChipIds(vBrowser.Html));
        Assert.Equal("2|3|0", Totals(vBrowser.Html, "小计"));
        vBrowser.Get("/adminZ/WebOter/ztoday_chip_list.aspx?gt=d3&ltype=LA");
        // ltype=LA keeps only UserLevel 0, that is i = 0, 4 and 8, with stakes 1 + 5 + 9 = 15.
        Assert.Equal(new[] { "908", "904", "900" }, ChipIds(vBrowser.Html));
        Assert.Equal("3|15|0", Totals(vBrowser.Html, "总计"));
    }

    [Fact]
    public void BetPagesSendBackAnAdministratorWithoutTheRight()
    {
        Browser vBrowser = LoggedIn("nolist", chipList: "0");
        vBrowser.Get("/adminZ/WebOter/ztoday_chip_list.aspx?gt=p3");
        Assert.StartsWith("<script>history.back()</script>", vBrowser.Html);
        vBrowser = LoggedIn("noedit", editChip: "0");
        vBrowser.Get("/adminZ/WebOter/ztoday_chip_list.aspx?gt=d3");
        Assert.DoesNotContain("show_more(", vBrowser.Html);
        site.Sql(Bet("D3", 960, 0, 10));
        Browser vEditor = LoggedIn("chips");
        vEditor.Get("/adminZ/WebOter/admin_EditChip.aspx?gt=d3&TmClassId=2&ChipId=960");
        vBrowser.Get("/adminZ/WebOter/admin_EditChip.aspx?gt=d3&TmClassId=2&ChipId=960");
        Assert.StartsWith("<script>history.back()</script>", vBrowser.Html);
        // Posts the editor's form with this administrator's cookies. The stored row must stay
        // unchanged.
        vBrowser.Html = vEditor.Html;
        vBrowser.Click("ButData", ("Txttmwinje", "99"));
        Assert.Equal("10.0|0", site.Sql("SELECT tmje, TmTypeFs FROM D3Win WHERE sysid = 960"));
    }

    [Fact]
    public void EditChipShowsTheBetAndItsClassTypesRefusesAnAmountThatIsNoNumberThenSavesIt()
    {
        site.Sql(Bet("P3", 950, 0, 10, "C01", "C01"));
        Browser vBrowser = site.Browser();
        vBrowser.Login();
        vBrowser.Get("/adminZ/WebOter/admin_EditChip.aspx?gt=p3&TmClassId=2&ChipId=950");
        Assert.Contains("<span id=\"DLParentAdminId\">m950</span>", vBrowser.Html);
        // The class's ten types are listed, and the bet's own type 21 is selected.
        Assert.Equal(10, Regex.Matches(vBrowser.Html, "<option[^>]*>百位\\d</option>").Count);
        Assert.Contains("<option selected=\"selected\" value=\"21\">百位1</option>", vBrowser.Html);
        Assert.Equal("0.1.2.3.4.5.6.7.8.9.", vBrowser.Field("TxtItemValue"));
        // A non-numeric amount brings an alert, and no column changes.
        vBrowser.Click("ButData", ("SelectTm", "25"), ("TxttmnoMemo", "百位5"), ("Txttmwinje", "abc"), ("TxttmnoValue", "5"));
        Assert.Contains("alert('提示信息！", vBrowser.Html);
        Assert.Equal("21|百位1|10.0|1|0", site.Sql("SELECT TmTypeId, tmnoMemo, tmje, tmnoValue, TmTypeFs FROM P3Win WHERE sysid = 950"));
        vBrowser.Click("ButData", ("SelectTm", "25"), ("TxttmnoMemo", "百位5"), ("Txttmwinje", "20"), ("TxttmnoValue", "5"));
        Assert.Contains("alert('修改完成！');this.parent.location.reload();", vBrowser.Html);
        // Saving also sets TmTypeFs to -1.
        Assert.Equal("25|百位5|20.0|5|-1", site.Sql("SELECT TmTypeId, tmnoMemo, tmje, tmnoValue, TmTypeFs FROM P3Win WHERE sysid = 950"));
    }
}

/*
 * Lets an administrator enter the three result digits of the current draw for the game picked by
 * "gt" ("d3" or "p3"), then moves the finished result into the draw history table. Page_Load
 * checks the login and AdminLevel, and on the first request ImageShow shows the stored digits, sum
 * and pair labels from D3NoWin or P3NoWin. Each bA_Command click puts the next digit into TextBox1
 * to TextBox3, counted in TmNoN, and saves the result with WinState 0; TmCancel_Click steps back
 * one digit. TmOk_Click checks the digits and, in one transaction, replaces the draw's row in
 * D3NoKJ or P3NoKJ and sets WinState to 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_webstartaward : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load sets only indexes 0 to 11 of the 49 slots, so the rest stay null.
    /// </summary>
    string[] imagesball;
    /// <summary>
    /// Page_Load creates this connection once the "gt" check passes; each handler opens and closes
    /// it itself.
    /// </summary>
    private System.Data.OleDb.OleDbConnection myConnection;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (String.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            return;
        }
        // Only "d3" and "p3", in any letter case, set the caption and go on; any other value ends
        // Page_Load before the login check.
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                LabGameCaption.Text = "福彩";
                break;
            case "p3":
                LabGameCaption.Text = "體彩";
                break;
            default:
                return;
        }

        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass MyApplicationAndSessionChk = new SystemItemClass(Application["TimeZone"].ToString());
        MyApplicationAndSessionChk.SqlConn = Application["MySqlConn"].ToString();
        // On false, Page_Load returns at once.
        if (!MyApplicationAndSessionChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) return;
        // Only administrators whose level is "0" may go on. Everyone else is sent back one history
        // entry, and the request ends there, so no ball or OK handler runs.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
            return;
        }
        imagesball = new String[49]; imagesball[0] = "../imagesBall/r.gif";
        imagesball[1] = "../imagesBall/r.gif";
        imagesball[2] = "../imagesBall/b.gif";
        imagesball[3] = "../imagesBall/b.gif";
        imagesball[4] = "../imagesBall/g.gif";
        imagesball[5] = "../imagesBall/g.gif";

        imagesball[6] = "../imagesBall/r.gif";
        imagesball[7] = "../imagesBall/r.gif";
        imagesball[8] = "../imagesBall/b.gif";
        imagesball[9] = "../imagesBall/b.gif";
        imagesball[10] = "../imagesBall/g.gif";
        imagesball[11] = "../imagesBall/r.gif";

        // The connection is opened and closed within Page_Load, so it is closed again before any
        // click handler runs, and each handler opens it anew.
        myConnection.Open();
        if (!this.IsPostBack)
        {
            ImageShow();

        }
        myConnection.Close();
    }
    /// <summary>
    /// Reads every row for the session's CoNo and refreshes the heading and controls for each one,
    /// so with several rows the last one read is what shows. WinState "0" keeps the entry buttons.
    /// "1" and any other value each add their own suffix to the heading and hide TmCancel and TmOk.
    /// A hidden TmCancel also makes bA_Command ignore clicks.
    /// </summary>
    private void ImageShow()
    {
        String GameCommand = "";
        String GameName = "";
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                GameCommand = "SELECT   sysid, tmwinno, tmwindate, tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmSum,TmZmAXa,TmZmBXa,TmZmCXa,  TmDate,Manageid, ManageName, ManageDate,WinState    FROM D3NoWin where CoNo = ? ";
                GameName = "福彩";
                break;
            case "p3":
                GameCommand = "SELECT   sysid, tmwinno, tmwindate, tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmSum,TmZmAXa,TmZmBXa,TmZmCXa,  TmDate,Manageid, ManageName, ManageDate,WinState    FROM P3NoWin where CoNo = ? ";
                GameName = "體彩";

                break;
            default:
                return;
        }

        System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand(GameCommand, myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
        System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            if (myReader["WinState"].ToString() == "0")
            {
                // The heading goes into the first cell of Table1's first row.
                HtmlTableCell HeadCell = (HtmlTableCell)Table1.Rows[0].Controls[0];
                HeadCell.InnerHtml = "<P align=\"center\">" + GameName + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码</P>";
            }
            else
            {
                HtmlTableCell HeadCell = (HtmlTableCell)Table1.Rows[0].Controls[0];
                if (myReader["WinState"].ToString() == "1")
                    HeadCell.InnerHtml = "<P align=\"center\">" + GameName + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码-已开奖完成</P>";
                else
                    HeadCell.InnerHtml = "<P align=\"center\">" + GameName + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码-计算奖金已完成，请设置下一期开奖信息！</P>";
                this.TmCancel.Visible = false;
                this.TmOk.Visible = false;
            }
            TextBox1.Text = myReader["TmZma"].ToString();
            TextBox2.Text = myReader["TmZmb"].ToString();
            TextBox3.Text = myReader["TmZmc"].ToString();
            TmSum.Text = myReader["TmZmSum"].ToString();

            // The stored codes "dr", "sa" and "he" map to 单, 双 and 和; any other code leaves the
            // label as it was.
            switch (myReader["TmZmAXa"].ToString())
            {
                case "dr":
                    TmZmAXa.Text = "单"; break;
                case "sa":
                    TmZmAXa.Text = "双"; break;
                case "he":
                    TmZmAXa.Text = "和"; break;
            }
            switch (myReader["TmZmBXa"].ToString())
            {
                case "dr":
                    TmZmBXa.Text = "单"; break;
                case "sa":
                    TmZmBXa.Text = "双"; break;
                case "he":
                    TmZmBXa.Text = "和"; break;

            }
            switch (myReader["TmZmCXa"].ToString())
            {
                case "dr":
                    TmZmCXa.Text = "单"; break;
                case "sa":
                    TmZmCXa.Text = "双"; break;
                case "he":
                    TmZmCXa.Text = "和"; break;
            }
        }
        myReader.Close();

    }
    /// <summary>
    /// Each ball button passes its digit as the CommandName. TmNoN counts the digits entered so
    /// far; each click raises it by one and writes the digit into the matching TextBox. Once three
    /// digits are in, further clicks return without any change.
    /// </summary>
    protected void bA_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        if (!TmCancel.Visible) return;
        // TmNoN must hold an integer; for example, "1" becomes 2 and the digit goes into TextBox2.
        int TmNo = Int32.Parse(TmNoN.Text) + 1;
        if (TmNo > 3) return;
        TmNoN.Text = TmNo.ToString();
        TextBox NewDigitBox = (TextBox)this.FindControl("TextBox" + TmNoN.Text);
        NewDigitBox.Text = e.CommandName;


        String strSql = "";
        // The third digit completes the result, so the sum and the three pair labels are worked
        // out and saved together.
        if (TmNo == 3)
        {
            TmSum.Text = "0";
            // Builds the sum up in TmSum. Digits 4, 7 and 2 give 13.
            for (int a = 1; a <= 3; a++)
            {
                TextBox DigitBox = (TextBox)this.FindControl("TextBox" + a.ToString());
                int sum = Int32.Parse(TmSum.Text) + Int32.Parse(DigitBox.Text);
                TmSum.Text = sum.ToString();

            }
            String strTmNo1 = "";
            String strTmNo2 = "";
            String strTmNo3 = "";
            if (TextBox1.Text != "") strTmNo1 = TextBox1.Text;
            if (TextBox2.Text != "") strTmNo2 = TextBox2.Text;
            if (TextBox3.Text != "") strTmNo3 = TextBox3.Text;
            String strtmAXa = "0";
            String strtmBXa = "0";
            String strtmCXa = "0";

            // Each label is the parity of a pair sum: A uses digits 1 and 2, B digits 2 and 3, and
            // C digits 1 and 3. For 4, 7, 2: 4+7=11 gives "dr", 7+2=9 gives "dr", and 4+2=6 gives
            // "sa".
            if ((Int32.Parse(strTmNo1) + Int32.Parse(strTmNo2)) % 2 == 1)
                strtmAXa = "dr";
            else
                strtmAXa = "sa";
            if ((Int32.Parse(strTmNo2) + Int32.Parse(strTmNo3)) % 2 == 1)
                strtmBXa = "dr";
            else
                strtmBXa = "sa";
            if ((Int32.Parse(strTmNo1) + Int32.Parse(strTmNo3)) % 2 == 1)
                strtmCXa = "dr";
            else
                strtmCXa = "sa";

            // Only "dr" or "sa" can come from the parity tests above, so the "he" cases are never
            // taken here.
            switch (strtmAXa)
            {
                case "dr":
                    TmZmAXa.Text = "单"; break;
                case "sa":
                    TmZmAXa.Text = "双"; break;
                case "he":
                    TmZmAXa.Text = "和"; break;
            }
            switch (strtmBXa)
            {
                case "dr":
                    TmZmBXa.Text = "单"; break;
                case "sa":
                    TmZmBXa.Text = "双"; break;
                case "he":
                    TmZmBXa.Text = "和"; break;

            }
            switch (strtmCXa)
            {
                case "dr":
                    TmZmCXa.Text = "单"; break;
                case "sa":
                    TmZmCXa.Text = "双"; break;
                case "he":
                    TmZmCXa.Text = "和"; break;
            }

            // The WHERE clause filters only on CONO, so every row of the session's company in that
            // table is updated.
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    strSql = "Update D3NoWin  set  TmZma =?, TmZmb =?, TmZmc =?, TmZmSum =?, ManageName =?, ManageDate  =? ,WinState=0" + "  ,  TmZmAXa =?, TmZmBXa =?, TmZmCXa =? WHERE CONO =?";
                    break;
                case "p3":
                    strSql = "Update P3NoWin  set  TmZma =?, TmZmb =?, TmZmc =?, TmZmSum =?, ManageName =?, ManageDate  =? ,WinState=0" + "  ,  TmZmAXa =?, TmZmBXa =?, TmZmCXa =? WHERE CONO =?";
                    break;
                default:
                    return;
            }
            // The parameters below follow the positional order of the ? marks in the UPDATE.
            myConnection.Open();
            System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand(strSql, myConnection);
            myCommand.Parameters.AddWithValue("@TmZma", strTmNo1);
            myCommand.Parameters.AddWithValue("@TmZmb", strTmNo2);
            myCommand.Parameters.AddWithValue("@TmZmc", strTmNo3);
            myCommand.Parameters.AddWithValue("@TmZmSum", TmSum.Text);
            myCommand.Parameters.AddWithValue("@ManageName", Convert.ToString(Session["AdminId"]));
            // ManageDate is the current time in the configured time zone, written as "yyyy-MM-dd
            // HH:mm:ss".
            myCommand.Parameters.AddWithValue("@ManageDate", ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
            myCommand.Parameters.AddWithValue("@TmZmAXa", strtmAXa);
            myCommand.Parameters.AddWithValue("@TmZmBXa", strtmBXa);
            myCommand.Parameters.AddWithValue("@TmZmCXa", strtmCXa);
            myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            try
            {
                // The alert shows only when exactly one row changed; the finally closes the
                // connection even if the update throws.
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    Response.Write("<script>alert('开奖结果完成！ 特号为：" + strTmNo1 + strTmNo2 + strTmNo3 + "\\r 请点《完成》可进行计算派奖')</script>");
                }
            }
            finally
            {
                myConnection.Close();
            }
            // Returning here stops the partial save below from also running after a full result.
            return;
        }

        // After the first or second digit, this saves the digits entered so far, with blanks for
        // the rest, plus the admin and time, and sets WinState back to 0. The sum and pair-label
        // columns are left untouched.
        String strTmNos1 = "";
        String strTmNos2 = "";
        String strTmNos3 = "";
        if (TextBox1.Text != "") strTmNos1 = TextBox1.Text;
        if (TextBox2.Text != "") strTmNos2 = TextBox2.Text;
        if (TextBox3.Text != "") strTmNos3 = TextBox3.Text;
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                strSql = "Update D3NoWin  set  TmZma =?, TmZmb =?, TmZmc =?,ManageName =?, ManageDate  =? ,WinState=0" + "  WHERE CONO =?";
                break;
            case "p3":
                strSql = "Update P3NoWin  set  TmZma =?, TmZmb =?, TmZmc =?,ManageName =?, ManageDate  =? ,WinState=0" + "  WHERE CONO =?";
                break;
            default:
                return;
        }
        myConnection.Open();
        System.Data.OleDb.OleDbCommand myCommand1 = new OleDbCommand(strSql, myConnection);
        myCommand1.Parameters.AddWithValue("@TmZma", strTmNos1);
        myCommand1.Parameters.AddWithValue("@TmZmb", strTmNos2);
        myCommand1.Parameters.AddWithValue("@TmZmc", strTmNos3);
        myCommand1.Parameters.AddWithValue("@ManageName", Convert.ToString(Session["AdminId"]));
        myCommand1.Parameters.AddWithValue("@ManageDate", ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
        myCommand1.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        try
        {
            // The row count is not checked here and no message is shown.
            myCommand1.ExecuteNonQuery();
        }
        finally
        {
            myConnection.Close();
        }
    }
    /// <summary>
    /// Clears the box that TmNoN points at and lowers the count, for example from 2 to 1, so the
    /// next ball refills that position. At a count of 0 it clears all three boxes instead. Nothing
    /// is written to the database, and the sum and pair labels keep their values.
    /// </summary>
    protected void TmCancel_Click(object sender, System.EventArgs e)
    {
        int TmNo = Int32.Parse(TmNoN.Text);
        TextBox DigitBox;
        if (TmNo > 0)
        {
            TextBox LastDigitBox = (TextBox)this.FindControl("TextBox" + TmNoN.Text);
            LastDigitBox.Text = "";
            TmNo--;
            TmNoN.Text = TmNo.ToString();
        }
        else
        {
            for (int i = 1; i <= 3; i++)
            {
                DigitBox = (TextBox)this.FindControl("TextBox" + i.ToString());
                DigitBox.Text = "";
            }
        }
    }
    protected void TextBox6_TextChanged(object sender, System.EventArgs e)
    {

    }
    /// <summary>
    /// First requires each of TextBox1 to TextBox3 to be non-empty and parse to 0 through 9, or
    /// shows an alert before any connection is opened; text that is not a number throws and reaches
    /// the general catch. Then, in one transaction, it deletes the history row for this CoNo and
    /// draw number, copies the current row from the NoWin table into the NoKJ table, and, when that
    /// copy adds exactly one row, sets WinState to 1, commits and hides the buttons.
    /// </summary>
    protected void TmOk_Click(object sender, System.EventArgs e)
    {
        System.Data.OleDb.OleDbTransaction MyTrans = null;
        try
        {
            for (int i = 1; i <= 3; i++)
            {
                TextBox DigitBox = (TextBox)this.FindControl("TextBox" + i.ToString());
                if (DigitBox.Text == "")
                {
                    Response.Write("<script>alert('错误！\\r 开奖结果不能有存在空！')</script>");
                    return;
                }
                else
                {
                    int iNum = Int32.Parse(DigitBox.Text);
                    if (iNum < 0 || iNum > 9)
                    {
                        Response.Write("<script>alert('错误！\\r 开奖结果存在非法数字应在0至9之间！')</script>");
                        return;
                    }
                }
            }
            myConnection.Open();
            // Each of the three commands below is given this transaction, because OleDb requires
            // it on commands run while the connection has a pending transaction.
            MyTrans = myConnection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
            String strSql = "";

            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    strSql = "Delete   FROM D3NoKJ WHERE CONO =? and TmNo =?";
                    break;
                case "p3":
                    strSql = "Delete   FROM P3NoKJ WHERE CONO =? and TmNo =?";
                    break;
                default:
                    return;
            }          
            System.Data.OleDb.OleDbCommand myCommand3 = new OleDbCommand(strSql, myConnection);
            myCommand3.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
            // The draw number comes from the game's own session value, "d3winno" or "p3winno".
            myCommand3.Parameters.AddWithValue("@TmNo", Session[Request.QueryString["gt"].ToLower() + "winno"].ToString());
            myCommand3.Transaction = MyTrans;
            // The delete runs through ExecuteReader, and its reader is never read.
            myCommand3.ExecuteReader();

            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    // The copy takes every NoWin row for the CoNo, including columns TmZmd to TmZm
                    // that this page never sets.
                    strSql = "Insert Into D3NoKJ (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm,   " + "  ManageId,ManageName, ManageDate, CONO ) " + "SELECT   tmwinno, tmwindate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, " + "  ManageId,ManageName, ManageDate, CONO FROM D3NoWin WHERE CONO =?";
                    break;
                case "p3":
                    strSql = "Insert Into P3NoKJ (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm,   " + "  ManageId,ManageName, ManageDate, CONO ) " + "SELECT   tmwinno, tmwindate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, " + "  ManageId,ManageName, ManageDate, CONO FROM P3NoWin WHERE CONO =?";
                    break;
                default:
                    return;
            }
            System.Data.OleDb.OleDbCommand myCommand1 = new OleDbCommand(strSql, myConnection);
            myCommand1.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            myCommand1.Transaction = MyTrans;
            // If the copy does not add exactly one row, Commit is skipped and the buttons stay
            // visible.
            if (myCommand1.ExecuteNonQuery() == 1)
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        strSql = "Update D3NoWin  set  ManageName =?, ManageDate  =? ,WinState=1" + "  WHERE CONO =?";
                        break;
                    case "p3":
                        strSql = "Update P3NoWin  set  ManageName =?, ManageDate  =? ,WinState=1" + "  WHERE CONO =?";
                        break;
                    default:
                        return;
                }
                System.Data.OleDb.OleDbCommand myCommand2 = new OleDbCommand(strSql, myConnection);
                myCommand2.Parameters.AddWithValue("@ManageName", Convert.ToString(Session["AdminId"]));
                myCommand2.Parameters.AddWithValue("@ManageDate", ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                myCommand2.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
                myCommand2.Transaction = MyTrans;
                // The alert needs exactly one updated row, but Commit runs either way once the
                // copy has succeeded.
                if (myCommand2.ExecuteNonQuery() == 1)
                {
                    Response.Write("<script>alert('开奖结果完成！可以进行计算派奖！')</script>");
                }
                MyTrans.Commit();
                this.TmCancel.Visible = false;
                this.TmOk.Visible = false;
            }
            myConnection.Close();
        }
        catch (OleDbException oleError)
        {
            // Quotes and CR-LF are replaced with spaces so the message fits inside the alert's
            // quoted string.
            Response.Write("<script>alert('提示信息！ " + oleError.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            // After a failure, the transaction is rolled back whenever one was started, and the
            // connection is closed.
            if (MyTrans != null) MyTrans.Rollback();
            myConnection.Close();
        }
        catch (Exception Error)
        {
            Response.Write("<script>alert('错误信息！ " + Error.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (MyTrans != null) MyTrans.Rollback();
            if (myConnection != null) myConnection.Close();
        }

    }

}

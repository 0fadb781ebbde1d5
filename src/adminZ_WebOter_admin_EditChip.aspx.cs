/*
 * Loads one D3Win or P3Win record, picked by the "gt" query value, into form controls so an
 * administrator can change its type, memo, amount and value, then writes the changes back.
 * Page_Load goes on only for "d3" or "p3" and a passing login check and session flags. On the
 * first request it opens the shared connection once for TypeShow and then ImageShow. TypeShow must
 * run first because it fills SelectTm, whose selected value ImageShow then sets from the record.
 * On postback ButData_Click opens the connection itself, since Page_Load only opens it on the
 * first request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_admin_EditChip : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load creates this connection once the "gt" check passes; the data methods and
    /// ButData_Click open and close it around their own queries.
    /// </summary>
    private System.Data.OleDb.OleDbConnection myConnection;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A missing or empty "gt", or any value other than "d3" or "p3" in any letter case, ends
        // Page_Load before the connection is created or the login is checked.
        if (String.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            return;
        }
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                break;
            case "p3":
                break;
            default:
                return;
        }

        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass MyApplicationAndSessionChk = new SystemItemClass(Application["TimeZone"].ToString());
        MyApplicationAndSessionChk.SqlConn = Application["MySqlConn"].ToString();

        // On false, Page_Load returns at once and nothing is loaded.
        if (!MyApplicationAndSessionChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) return;
        // Three session rules must all hold: AdminLevel "0", EditChip "1" and AdminHelper "0".
        // Failing any of them sends the browser back one page and ends the response.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
            return;
        }
        if (Session["EditChip"] == null || Session["EditChip"].ToString() != "1")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
            return;
        }
        if (Session["AdminHelper"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
            return;
        }
        // ChipId is also the Sysid that ImageShow reads and ButData_Click updates.
        TableTit.Text = Request.QueryString["ChipId"].ToString();
        if (!this.IsPostBack)
        {
            // The connection is opened once for both readers, and the finally closes it even if
            // either query throws.
            myConnection.Open();
            try
            {
                TypeShow();
                ImageShow();
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
    /// <summary>
    /// Fills SelectTm with the types for the query's TmClassId and the session's CoNo, in sysid
    /// order. It also joins every TmTypeValue into TxtItemValue with a dot after each one, so
    /// values 9 and 12 give "9.12.". No rows leave an empty list and an empty string.
    /// </summary>
    private void TypeShow()
    {
        System.Data.OleDb.OleDbCommand myCommand1 = new OleDbCommand("SELECT   TmTypeId, TmTypeName, TmTypeValue    FROM D3Type  WHERE  TmClassId = ? and CoNo=? ORDER BY sysid  ", myConnection);
        myCommand1.Parameters.AddWithValue("@TmClassId", Request.QueryString["TmClassId"].ToString());
        myCommand1.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        System.Data.OleDb.OleDbDataReader myReader1 = myCommand1.ExecuteReader();
        System.Web.UI.WebControls.ListItem myItem;
        string TmValue = "";
        SelectTm.Items.Clear();
        while (myReader1.Read())
        {
            myItem = new System.Web.UI.WebControls.ListItem();

            myItem.Text = myReader1["TmTypeName"].ToString();
            myItem.Value = myReader1["TmTypeId"].ToString();
            SelectTm.Items.Add(myItem);

            TmValue = TmValue + myReader1["TmTypeValue"].ToString() + ".";
        }
        myReader1.Close();
        TxtItemValue.Value = TmValue;
    }
    /// <summary>
    /// Reads the row whose Sysid is ChipId within the session's CoNo and with ManageDelete and
    /// manageover both 0. Each row read overwrites the controls, so the last one wins; with no row,
    /// the controls keep their earlier values.
    /// </summary>
    private void ImageShow()
    {
        String strSql = "";
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                strSql = "SELECT  sysid,  TmTypeId, tmno,tmnoMemo, tmje, TmTypePl,  tmnoValue,UserId  FROM D3Win WHERE ManageDelete =0 and manageover = 0  and Sysid = ? and CoNo=? ORDER BY sysid DESC ";
                break;
            case "p3":
                strSql = "SELECT  sysid,  TmTypeId, tmno,tmnoMemo, tmje, TmTypePl,  tmnoValue,UserId  FROM P3Win WHERE ManageDelete =0 and manageover = 0  and Sysid = ? and CoNo=? ORDER BY sysid DESC ";
                break;
            default:
                return;
        }

        System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand(strSql, myConnection);
        myCommand.Parameters.AddWithValue("@Sysid", Request.QueryString["ChipId"]);
        myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            DLParentAdminId.Text = myReader["UserId"].ToString();
            TxttmnoMemo.Text = myReader["tmnoMemo"].ToString();
            TxttmnoValue.Text = myReader["tmnoValue"].ToString();
            Txttmwinje.Text = myReader["tmje"].ToString();
            // Selects the option that TypeShow has just added to SelectTm.
            SelectTm.Value = myReader["TmTypeId"].ToString();
        }
        myReader.Close();
    }
    /// <summary>
    /// Writes the edited fields back to the same row and sets TmTypeFs to -1. The completion alert
    /// and parent reload happen only when exactly one row changed, and zero rows gives no message.
    /// Errors become alerts, with quotes and CR-LF turned into spaces so the script string stays
    /// intact.
    /// </summary>
    protected void ButData_Click(object sender, System.EventArgs e)
    {
        try
        {
            String strSql = "";
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    strSql = "Update D3Win set   TmTypeId = ?, tmnoMemo = ?, tmje = ? , tmnoValue = ? ,TmTypeFs = -1    WHERE Sysid = ? and CoNo=?";
                    break;
                case "p3":
                    strSql = "Update P3Win set   TmTypeId = ?, tmnoMemo = ?, tmje = ? , tmnoValue = ? ,TmTypeFs = -1    WHERE Sysid = ? and CoNo=?";
                    break;
                default:
                    return;
            }
            // Opened here because on postback Page_Load leaves the connection closed.
            myConnection.Open();
            System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand(strSql, myConnection);
            // OleDb binds ? placeholders by position, not by name, so these parameters must be
            // added in the same order as in the SQL.
            myCommand.Parameters.AddWithValue("@TmTypeId", SelectTm.Value);
            myCommand.Parameters.AddWithValue("@tmnoMemo", TxttmnoMemo.Text);
            myCommand.Parameters.AddWithValue("@tmje", Txttmwinje.Text);
            myCommand.Parameters.AddWithValue("@tmnoValue", TxttmnoValue.Text);
            myCommand.Parameters.AddWithValue("@Sysid", Request.QueryString["ChipId"].ToString());
            myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            if (myCommand.ExecuteNonQuery() == 1)
            {
                Response.Write("<script>alert('修改完成！');this.parent.location.reload();</script>");
            }
            myConnection.Close();
        }
        catch (OleDbException oleError)
        {
            Response.Write("<script>alert('提示信息！ " + oleError.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            myConnection.Close();
        }
        catch (Exception Error)
        {
            Response.Write("<script>alert('错误信息！ " + Error.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (myConnection != null) myConnection.Close();
        }
    }


}

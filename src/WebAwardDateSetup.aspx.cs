/*
 * Lets an administrator at level "0" create or edit one draw-schedule row in one of two tables,
 * picked by the "gt" query value: "d3" uses D3NoDate and "p3" uses P3NoDate. Page_Load sets the
 * caption, checks login and level, and on the first visit either prefills a new record or, when an
 * Id parameter is present, loads that row through DataShow. ButData_Click normalizes the entered
 * number and builds an insert (no Id) or an update (with Id) from the form fields, then runs it
 * through ClsDataManage. Both paths share the one connection field, and every read and write is
 * limited to the session's CoNo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_WebAwardDateSetup : System.Web.UI.Page
{
    /// <summary>
    /// Built anew in Page_Load on every request, postbacks included, so ButData_Click depends on
    /// Page_Load having run first. Each method opens and closes it around its own work.
    /// </summary>
    OleDbConnection myConnection;
    protected void Page_Load(object sender, EventArgs e)
    {
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // Uri compares by value here, so a postback to this same page does not point Cancel at
        // itself. A missing referrer still passes the test; Convert.ToString then gives an empty
        // string, and the script assigns an empty location.
        if (Request.UrlReferrer != Request.Url)
        {
            // JsText escapes the URL so it stays inside the single-quoted JavaScript string in the
            // onclick attribute.
            CmdCancel.Attributes.Add("onclick", "document.location='" + JsText(Convert.ToString(Request.UrlReferrer)) + "'");
        }
        // A missing "gt", or any value other than "d3" or "p3" (see the default case), stops
        // Page_Load before the login check and before any data loads. Returning ends only
        // Page_Load, not the request, so postback handlers still run.
        if (string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            return;
        }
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
        
        //----檢查管理者是否有登入
        SystemItemClass SystemItemFun = new SystemItemClass(Application["TimeZone"].ToString());
        // The verifier reads the connection string set here. A false result ends Page_Load, and
        // the logout URL is handed to the helper.
        SystemItemFun.SqlConn = Application["MySqlConn"].ToString();
        if (!SystemItemFun.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
        {
            return;
        }
        // Only administrators at level "0" may use this page. Everyone else is sent back one page,
        // and the request ends there, so no click handler runs.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write(@"<script>history.back()</script>");
            Response.End();
            return;
        }
        String vWhereStr = "";
        if (!this.Page.IsPostBack)
        {
            myConnection.Open();
            // Request.Params looks in the query string, form fields, cookies and server variables,
            // so Id may come from any of them.
            string vId = Request.Params["Id"];
            if (string.IsNullOrEmpty(vId))
            {
                vWhereStr = "";
                // New-record defaults come from the configured time zone, not server time. The
                // number starts as the two-digit year, e.g. "25", and the draw date starts as
                // today.
                Ttmwinno.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yy");
                Ttmwindate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd");
            }
            else
            {
                int vSysId;
                // TryParse leaves 0 on failure, so a non-numeric Id filters on SysId=0. Only the
                // integer reaches the SQL text.
                int.TryParse(vId, out vSysId);
                vWhereStr = "and SysId=" + vSysId;
                DataShow(vWhereStr);
            }
            myConnection.Close();
        }
    }

    /// <summary>
    /// Doubles each single quote so the value fits inside a single-quoted SQL literal, e.g. it's
    /// becomes it''s. Null turns into an empty string.
    /// </summary>
    private static string SqlText(string vValue)
    {
        return (vValue ?? "").Replace("'", "''");
    }

    private static string JsText(string vValue)
    {
        System.Text.StringBuilder vSb = new System.Text.StringBuilder();
        foreach (char c in vValue ?? "")
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
            {
                vSb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                vSb.Append(c);
            }
        }
        return vSb.ToString();
    }

    /// <summary>
    /// Loads the rows matching the session's CoNo plus the extra filter into the form. With several
    /// matches, each overwrites the fields, so the last row wins; with none, the fields keep their
    /// markup values.
    /// </summary>
    private void DataShow(string vWhereStr)
    {
        string vSql = "";
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                vSql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState,ManageDate  FROM D3NoDate  where CoNo = '" + Session["CoNo"].ToString()  + "' " + vWhereStr;
                break;
            case "p3":
                vSql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState,ManageDate  FROM P3NoDate  where CoNo = '" + Session["CoNo"].ToString() + "' " + vWhereStr;
                break;
            default:
                return;
        }
        
        DataSet myData = new DataSet();
        ClsDataManage mySelfData = new ClsDataManage(Application["TimeZone"].ToString());
        mySelfData.SetMyConnection = myConnection;
        // Fills the DataSet under the table name "v_TmNoDate", which the loop below reads back by
        // that name.
        mySelfData.GetDataSet(this.Page, ref myData, vSql, "v_TmNoDate");
        for (int i = 0; i < myData.Tables["v_TmNoDate"].Rows.Count; i++)
        {
            DataRow vDR = myData.Tables["v_TmNoDate"].Rows[i];
            Ttmwinno.Text = vDR["tmwinno"].ToString();
            TtmwinName.Text = vDR["tmwinName"].ToString();
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read, such as an empty value. Each stored time is split into a date box plus two
            // hour and minute values, with the hour in 24-hour "HH" form.
            DateTime vTmwinstart = DateTime.Parse(vDR["tmwinstart"].ToString());
            Ttmwinstart.Text = vTmwinstart.ToString("yyyy-MM-dd");
            TtmwinstartTH.Value = vTmwinstart.ToString("HH");
            TtmwinstartTM.Value = vTmwinstart.ToString("mm");
            DateTime vTmwinend = DateTime.Parse(vDR["tmwinend"].ToString());
            Ttmwinend.Text = vTmwinend.ToString("yyyy-MM-dd");
            TtmwinendTH.Value = vTmwinend.ToString("HH");
            TtmwinendTM.Value = vTmwinend.ToString("mm");

            Ttmwindate.Text = DateTime.Parse(vDR["tmwindate"].ToString()).ToString("yyyy-MM-dd");
            TtmwindateTH.Value = DateTime.Parse(vDR["tmwindate"].ToString()).ToString("HH");
            TtmwindateTM.Value = DateTime.Parse(vDR["tmwindate"].ToString()).ToString("mm");
       
        }

        // Frees the DataSet once the values are copied into the controls.
        myData.Clear();
        myData.Dispose();

    }

   
    protected void ButData_Click(object sender, EventArgs e)
    {
        try
        {
            // int.Parse throws on empty or non-numeric text. The general catch below turns that
            // into an alert, and nothing is saved.
            int vTmwinno = int.Parse(Ttmwinno.Text);
            string vOrderno = "";
            // Numbers shorter than four digits get the current two-digit year in front and are
            // padded to three digits. For example, 7 becomes "25" + "007" = "25007". Numbers of
            // four or more digits, such as 25007, are kept as typed.
            if (vTmwinno.ToString().Length < 4)
            {
                DateTime vNow = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
                vOrderno = vNow.ToString("yy") + vTmwinno.ToString("000");

            }
            else
            {
                vOrderno = vTmwinno.ToString();
            }
            // Shows the normalized number without leading zeros. With a year part of "05", for
            // instance, "05007" is saved but 5007 is displayed.
            Ttmwinno.Text = int.Parse(vOrderno).ToString();
            myConnection.Open();
            ClsDataManage mySelfData = new ClsDataManage(Application["TimeZone"].ToString());
            
            mySelfData.SetMyConnection = myConnection;
            string vId = Request.Params["Id"];
            String vSQL = "";
            // No Id means a new row is inserted; otherwise the row with that SysId within the
            // session's CoNo is updated.
            if (string.IsNullOrEmpty(vId))
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        // Each time column gets "date HH:mm" from its date box and its hour and
                        // minute values. tmwinzmend and tmwinend both take the end time. WinState
                        // starts at 0, and ManageDate comes from the database's Now().
                        vSQL = "insert into D3NoDate   (tmwinno,tmwinName,tmwinstart,tmwindate,tmwinzmend, tmwinend,WinState,ManageDate,Manageid,ManageName,CoNo) values ('" +
                            vOrderno + "','" +
                            SqlText(TtmwinName.Text) + "','" +
                            SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value) + "','" +
                            SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value) + "','" +
                            SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "','" +
                            SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "'," + "0" + "," +
                            " Now() " + ",'" + SqlText(Convert.ToString(Session["AdminId"])) + "','" + SqlText(Convert.ToString(Session["AdminName"])) + "' ,'" + Session["CoNo"].ToString() + "' )";
                        break;
                    case "p3":
                        vSQL = "insert into P3NoDate   (tmwinno,tmwinName,tmwinstart,tmwindate,tmwinzmend, tmwinend,WinState,ManageDate,Manageid,ManageName,CoNo) values ('" +
                            vOrderno + "','" +
                            SqlText(TtmwinName.Text) + "','" +
                            SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value) + "','" +
                            SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value) + "','" +
                            SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "','" +
                            SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "'," + "0" + "," +
                            " Now() " + ",'" + SqlText(Convert.ToString(Session["AdminId"])) + "','" + SqlText(Convert.ToString(Session["AdminName"])) + "' ,'" + Session["CoNo"].ToString() + "' )";
                        break;
                    default:
                        return;
                }
            }
            else
            {
                int vSysId;
                int.TryParse(vId, out vSysId);
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        // An edit also resets WinState to 0 and re-stamps ManageDate, Manageid and
                        // ManageName. The CoNo condition limits the update to the session's rows.
                        vSQL = "update D3NoDate  set tmwinno ='" + vOrderno + "'," +
                            "tmwinName ='" + SqlText(TtmwinName.Text) + "'," +
                            "tmwinstart ='" + SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value) + "'," +
                            "tmwindate ='" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value) + "'," +
                            "tmwinzmend ='" + SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "'," +
                            "tmwinend ='" + SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "' ,WinState=0,ManageDate =" + "Now()" + ",Manageid ='" + SqlText(Convert.ToString(Session["AdminId"])) + "',ManageName ='" + SqlText(Convert.ToString(Session["AdminName"])) +
                            "' where CoNo = '" + Session["CoNo"].ToString()  + "' and SysId=" + vSysId;
                        break;
                    case "p3":
                        vSQL = "update P3NoDate  set tmwinno ='" + vOrderno + "'," +
                            "tmwinName ='" + SqlText(TtmwinName.Text) + "'," +
                            "tmwinstart ='" + SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value) + "'," +
                            "tmwindate ='" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value) + "'," +
                            "tmwinzmend ='" + SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "'," +
                            "tmwinend ='" + SqlText(Ttmwinend.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value) + "' ,WinState=0,ManageDate =" + "Now()" + ",Manageid ='" + SqlText(Convert.ToString(Session["AdminId"])) + "',ManageName ='" + SqlText(Convert.ToString(Session["AdminName"])) +
                            "' where CoNo = '" + Session["CoNo"].ToString() + "' and SysId=" + vSysId;
                        break;
                    default:
                        return;
                }
            }
            // Only a count of one or more writes the confirmation alert; a count of zero writes no
            // message.
            int j = mySelfData.ExecuteDataUpdate(this.Page,vSQL );
            if (j >= 1)
            {
                Response.Write("<script>alert('设置完成！')</script>");
            }
            myConnection.Close();
        }
        catch (OleDbException sqlerr)
        {
            myConnection.Close();
            // Single quotes and CRLF pairs in the message become spaces so the text fits the
            // single-quoted alert string.
            Response.Write("<script>alert('提示信息！ " + sqlerr.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs on every path, including the default-case returns. OleDbConnection.Close does
            // not throw when the connection is already closed.
            myConnection.Close();
        }
    }

}

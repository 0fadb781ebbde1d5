/*
 * Lets a level "0" administrator set up the next draw for the game chosen by the gt query value
 * ("d3" or "p3") and manage that company's draw schedule. Page_Load checks the game, the manager
 * login and the admin level, then creates the shared connection that the helper methods use. On
 * the first request, ImageShow fills the form from the company's next-draw row and DataShow lists
 * the schedule. On a postback, WinNoRowDelete first removes any posted row and then DataShow lists
 * the schedule again. ButData_Click writes the form back to the next-draw row and clears its
 * results, while ButEssage_Click updates only the two memo fields.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;

public partial class adminZ_WebOter_WebAwardNext : System.Web.UI.Page  
{
    /// <summary>
    /// Created in Page_Load only when gt is d3 or p3; the helpers expect it already open, and each
    /// caller opens and closes it around them.
    /// </summary>
    OleDbConnection myConnection;

    

    protected void Page_Load(object sender, EventArgs e)
    {

        // When there is no referrer, Convert.ToString gives an empty string, so the Cancel button
        // sets location to ''; the referrer is encoded so it cannot end the JavaScript string
        // early.
        if (Request.UrlReferrer != (Request.Url ))

        { CmdCancel.Attributes.Add("onclick", "document.location='" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Request.UrlReferrer)) + "'"); }



        if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                // Any other gt returns before the login check and before the connection is
                // created, so only d3 and p3 go on.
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
            }
        
        
        
        
        
        
            myConnection  = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass Itemclass = new SystemItemClass(Application["TimeZone"].ToString());
            Itemclass.SqlConn = Application["MySqlConn"].ToString();
            // When the verification reports false, nothing more of the page is built.
            if (!Itemclass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }

            // Other levels are sent back one page in the browser, and Response.End stops the
            // request.
            if (Session["AdminLevel"].ToString() != "0")
            {
                Response.Write("<script>history.back()</script>");
                Response.End();
                return;
            }

            // Shows the server clock moved into the configured time zone.
            ServerDate.InnerText = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"  );
            

            // Only the first request loads the form from the database, so values the user has
            // edited survive postbacks; the schedule rows are added in code, so they are rebuilt
            // on every request.
            if (!this.IsPostBack )
            {
                myConnection.Open();   //打开数据库由于连接共享池的原因要手动关闭
                try
                {
                    ImageShow();
                    DataShow();
                }
                finally
                {
                    myConnection.Close();     //关闭数据库
                }
            }
            else
            {
                // Page_Load runs before the button handlers, so this connection is closed again
                // before ButData_Click or ButEssage_Click opens it.
                myConnection.Open();   //打开数据库由于连接共享池的原因要手动关闭
                try
                {
                    // On ordinary button postbacks DelWinNoRow is empty, and nothing is deleted;
                    // the delete runs before DataShow so the removed row is not listed.
                    WinNoRowDelete(Request.Form["DelWinNoRow"]);
                    DataShow();
                }
                finally
                {
                    myConnection.Close();     //关闭数据库
                }
            }
        }
    }
    /// <summary>
    /// Loads the company's next-draw row into the form, splitting each stored time into a date box
    /// and separate hour and minute fields.
    /// </summary>
    private void ImageShow()
    {
        string strsql = "";
        if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    strsql = "SELECT   sysid, tmwinno, tmwindate, tmwinName,tmManageMemo,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate,WinState,AutoextClearZreo,AutoextPlayWin,UrlWinNoInfo  FROM D3NoWin where CoNo = ? ";
                    break;
                case "p3":
                    strsql = "SELECT   sysid, tmwinno, tmwindate, tmwinName,tmManageMemo,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate,WinState,AutoextClearZreo,AutoextPlayWin,UrlWinNoInfo  FROM P3NoWin where CoNo = ? ";
                    break;
                default:
                    return;
            }
        }

        OleDbCommand myCommand = new OleDbCommand(strsql, myConnection);
        myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
        OleDbDataReader myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            // When WinState is "1", it shows a message that payout calculation has not run and
            // hides ButData, so the next draw cannot be saved.
            if (myReader["WinState"].ToString() == "1")
            {
                this.labMsgbox.Text = "未进行计算派奖！不能保存下一期设置";
                this.ButData.Visible = false;
            }
            else
            {
                this.ButData.Visible = true;
            }
            Ttmwinno.Text = myReader["tmwinno"].ToString();
            TtmwinName.Text = myReader["tmwinName"].ToString();
            // An empty or unparsable tmwinstart makes DateTime.Parse throw; the date, hour and
            // minute parts are joined back as "date HH:mm" in ButData_Click.
            DateTime dateTemp = DateTime.Parse(myReader["tmwinstart"].ToString());
            Ttmwinstart.Text = dateTemp.ToString("yyyy-MM-dd");
            TtmwinstartTH.Value = dateTemp.ToString("HH");
            TtmwinstartTM.Value = dateTemp.ToString("mm");

            dateTemp = DateTime.Parse(myReader["tmwinend"].ToString());
            Ttmwinend.Text = dateTemp.ToString("yyyy-MM-dd");
            TtmwinendTH.Value = dateTemp.ToString("HH");
            TtmwinendTM.Value = dateTemp.ToString("mm");

            dateTemp = DateTime.Parse(myReader["tmwindate"].ToString());
            Ttmwindate.Text = dateTemp.ToString("yyyy-MM-dd");
            TtmwindateTH.Value = dateTemp.ToString("HH");
            TtmwindateTM.Value = dateTemp.ToString("mm");
            Ttmwinmemo.Text = myReader["tmwinmemo"].ToString();
            TtmManageMemo.Text = myReader["tmManageMemo"].ToString();
            TManageDate.Text = myReader["ManageDate"].ToString();

            TxtUrlWinNoInfo.Value = myReader["UrlWinNoInfo"].ToString();
            // Only a stored "1" ticks the box; any other value leaves it clear.
            if (myReader["AutoextPlayWin"].ToString() == "1")
            {
                this.ChkAutoextPlayWin .Checked = true;
            }
            else
            {
                this.ChkAutoextPlayWin .Checked = false ;
            }

            if (myReader["AutoextClearZreo"].ToString() == "1")
            {
                this.ChkAutoextClearZreo.Checked = true;
            }
            else
            {
                this.ChkAutoextClearZreo.Checked = false;
            }
        }
        // The reader has to be closed before DataShow runs its query on the same open connection.
        myReader.Close();
    }
    /// <summary>
    /// Fills the dataset table V_TmWinManage from the company's schedule, ordered by tmwindate, and
    /// appends one clickable HTML row per entry to MyTbody.
    /// </summary>
    private void DataShow()
    {
        string strsql = "";


        if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    // Here CoNo is placed in the SQL text with each single quote doubled, so a
                    // value O'K becomes 'O''K'.
                    strsql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState  FROM D3NoDate  where CoNo = '" + Session["CoNo"].ToString().Replace("'", "''") + "' order by tmwindate";
                    break;
                case "p3":
                    strsql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState  FROM P3NoDate  where CoNo = '" + Session["CoNo"].ToString().Replace("'", "''") + "' order by tmwindate";
                    break;
                default:
                    return;
            }
        }
        DataSet myDataSet = new DataSet();
        ClsDataManage nDataList = new ClsDataManage(Application["TimeZone"].ToString());
        nDataList.SetMyConnection  = myConnection;
        nDataList.GetDataSet(this.Page, ref myDataSet,   strsql, "V_TmWinManage");

        for (int i = 0; i < myDataSet.Tables["V_TmWinManage"].Rows.Count; i++)
        {
            HtmlTableRow oRow;
            DataRow rowTemp = myDataSet.Tables["V_TmWinManage"].Rows[i];

            oRow = new HtmlTableRow();

            HtmlTableCell oCell;
            Label objLabel;

            oCell = new HtmlTableCell();
            oCell.InnerHtml = " <P   align=\"center\">" + rowTemp["tmwinno"].ToString() + "</P>";
            oRow.Controls.Add(oCell);

            oCell = new HtmlTableCell();

            oCell.InnerHtml = " <P   align=\"center\">" + rowTemp["tmwinName"].ToString() + "</P>";
            oRow.Controls.Add(oCell);

            oCell = new HtmlTableCell();
            // Times are shown in the shorter yy-MM-dd HH:mm:ss form.
            oCell.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(rowTemp["tmwindate"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            oRow.Controls.Add(oCell);

            oCell = new HtmlTableCell();
            oCell.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(rowTemp["tmwinstart"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            oRow.Controls.Add(oCell);

            oCell = new HtmlTableCell();
            oCell.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(rowTemp["tmwinend"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            oRow.Controls.Add(oCell);


            oCell = new HtmlTableCell();
            oCell.InnerHtml = " <P   align=\"center\">" + rowTemp["ManageName"].ToString() + "</P>";
            oRow.Controls.Add(oCell);


            oCell = new HtmlTableCell();

            objLabel = new Label();
            // SysId makes each label ID distinct among the rows.
            objLabel.ID = "User-" + rowTemp["SysId"].ToString();
            // A WinState of "0" is shown as not executed; any other value shows executed on a red
            // background.
            if (rowTemp["WinState"].ToString() == "0")
            {
                objLabel.Text = "未执行"; 
            }
            else
            {
                objLabel.Text = "已执行";
                objLabel.BackColor = System.Drawing.Color.Red;
            }
             
            oCell.Controls.Add(objLabel);
            oRow.Controls.Add(oCell);

            oCell = new HtmlTableCell();
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        // The edit link passes the game and SysId to WebAwardDateSetup.aspx; the
                        // delete link calls del_WinNoRow with the same SysId, which comes back in
                        // DelWinNoRow.
                        oCell.InnerHtml = " <a onclick =''  href=\"WebAwardDateSetup.aspx?gt=d3&id=" + rowTemp["SysId"].ToString() + "\">修改</a>  <a href=\"javascript:del_WinNoRow('" + rowTemp["SysId"].ToString() + "')\">删除</a>";
                        break;
                    case "p3":
                        oCell.InnerHtml = " <a onclick =''  href=\"WebAwardDateSetup.aspx?gt=p3&id=" + rowTemp["SysId"].ToString() + "\">修改</a>  <a href=\"javascript:del_WinNoRow('" + rowTemp["SysId"].ToString() + "')\">删除</a>";
                        break;
                    default:
                        return;
                }
            }
            else
            {
                return;
            }

            oRow.Controls.Add(oCell);


            oRow.Attributes.Add("class", "m_rig");
            // light_bar is called with 'clk', 'ovr' or 'out' for the click, hover and leave
            // states.
            oRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
            oRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
            oRow.Attributes.Add("onmouseout", "light_bar(this,'out')");

            // Each row ID is built from the same SysId as the label.
            oRow.ID = "row_" + rowTemp["SysId"].ToString();
            this.MyTbody.Controls.Add(oRow);
        }
        // The rows already hold their own HTML, so the dataset is released once they are built.
        myDataSet.Clear();
        myDataSet.Dispose();
    }

    /// <summary>
    /// The schedule list's 删除 link (del_WinNoRow) posts the row's SysId back in DelWinNoRow. That
    /// row of the administrator's company is deleted before the list is drawn again.
    /// </summary>
    private void WinNoRowDelete(string vSysId)
    {
        string strsql = "";
        if (string.IsNullOrEmpty(vSysId))
        {
            return;
        }
        // gt is read without a null check; Page_Load only reaches this method when gt is d3 or p3.
        switch (Request.QueryString["gt"].ToLower())
        {
            case "d3":
                strsql = "DELETE FROM D3NoDate WHERE CoNo = ? and SysId = ?";
                break;
            case "p3":
                strsql = "DELETE FROM P3NoDate WHERE CoNo = ? and SysId = ?";
                break;
            default:
                return;
        }
        OleDbCommand myCommand = new OleDbCommand(strsql, myConnection);
        // OLE DB parameters are positional, so CoNo must be added before SysId; a SysId from
        // another company matches no row.
        myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
        myCommand.Parameters.AddWithValue("?", vSysId);
        myCommand.ExecuteNonQuery();
    }

    /// <summary>
    /// Saves the form as the company's next draw, clears the stored results, and reports success
    /// with a script alert.
    /// </summary>
    protected void ButData_Click(object sender, EventArgs e)
    {
        try
        {
            // A draw number shorter than four digits gets the two-digit year in front: 7 becomes
            // yy followed by 007, so 25007 when yy is 25; 12345 stays as it is.
            int vTmwinno = int.Parse(Ttmwinno.Text );
            string vOrderno = "";
            if (vTmwinno.ToString().Length < 4)
            {

                DateTime vNow = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
                vOrderno = vNow.ToString("yy") + vTmwinno.ToString("000");
            }
            else
            {
                vOrderno = vTmwinno.ToString();
            }

            // Parsing drops leading zeros, so "05" + "007" is saved and shown as 5007.
            Ttmwinno.Text = int.Parse(vOrderno).ToString();
            myConnection.Open();   //打开数据库由于连接共享池的原因要手动关闭

            

            // The two flags go into the SQL text as literal 1 or 0 rather than as parameters.
            string vAutoextPlayWin = "1";
            if (this.ChkAutoextPlayWin.Checked)
            { vAutoextPlayWin = "1"; }
            else{vAutoextPlayWin = "0";}

            string vAutoextClearZreo = "1";
            if (this.ChkAutoextClearZreo.Checked)
            { vAutoextClearZreo = "1"; }
            else { vAutoextClearZreo = "0"; }

            // A blank URL box leaves the stored UrlWinNoInfo unchanged; its parameter is added
            // later only in the same case, so the positions still line up.
            string vUrlWinNoInfoSql = "";
            if (TxtUrlWinNoInfo.Value.Trim().Length != 0)
            {
                vUrlWinNoInfoSql = "UrlWinNoInfo=?,";
            }

            string stSql = "";
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        // Besides the form fields, this empties the result columns TmZma to TmZm,
                        // zeroes the sums, sets WinState to 0, and stamps ManageDate with the
                        // database's Now().
                        stSql = "Update D3NoWin  set tmwinno =?,tmwinName =?,tmwinstart =?,tmwindate =?,tmwinzmend =?,tmwinend =?,tmwinmemo =?,tmManageMemo =?, TmZma ='', TmZmb ='', TmZmc ='', TmZmd ='', TmZme ='', TmZmf ='', TmZm ='', TmZmSum =0, TmZmDa =0, TmZmXa =0, TmZmHeda =0, TmZmSumda =0, TmZmSumxa =0,WinState=0,ManageDate =Now(),Manageid =?,ManageName =?," + vUrlWinNoInfoSql + "AutoextPlayWin=" + vAutoextPlayWin + ",AutoextClearZreo=" + vAutoextClearZreo + " where CoNo = ? ";
                        break;
                    case "p3":
                        stSql = "Update P3NoWin  set tmwinno =?,tmwinName =?,tmwinstart =?,tmwindate =?,tmwinzmend =?,tmwinend =?,tmwinmemo =?,tmManageMemo =?, TmZma ='', TmZmb ='', TmZmc ='', TmZmd ='', TmZme ='', TmZmf ='', TmZm ='', TmZmSum =0, TmZmDa =0, TmZmXa =0, TmZmHeda =0, TmZmSumda =0, TmZmSumxa =0,WinState=0,ManageDate =Now(),Manageid =?,ManageName =?," + vUrlWinNoInfoSql + "AutoextPlayWin=" + vAutoextPlayWin + ",AutoextClearZreo=" + vAutoextClearZreo + " where CoNo = ? ";
                        break;
                    default:
                        return;
                }
            }
            else
            {
                return;
            }
            OleDbCommand myCommand = new OleDbCommand(stSql, myConnection);
            // Parameter order must match the ? order: tmwinno, name, start, tmwindate, tmwinzmend,
            // tmwinend, the two memos, admin id and name, the optional URL, and CoNo.
            myCommand.Parameters.AddWithValue("?", Ttmwinno.Text);
            myCommand.Parameters.AddWithValue("?", TtmwinName.Text);
            myCommand.Parameters.AddWithValue("?", Ttmwinstart.Text + " " + TtmwinstartTH.Value + ":" + TtmwinstartTM.Value);
            myCommand.Parameters.AddWithValue("?", Ttmwindate.Text + " " + TtmwindateTH.Value + ":" + TtmwindateTM.Value);
            // tmwinzmend and tmwinend both receive the end date and time built from the same three
            // fields.
            myCommand.Parameters.AddWithValue("?", Ttmwinend.Text + " " + TtmwinendTH.Value + ":" + TtmwinendTM.Value);
            myCommand.Parameters.AddWithValue("?", Ttmwinend.Text + " " + TtmwinendTH.Value + ":" + TtmwinendTM.Value);
            myCommand.Parameters.AddWithValue("?", Ttmwinmemo.Text);
            myCommand.Parameters.AddWithValue("?", TtmManageMemo.Text);
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["AdminId"]));
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["AdminName"]));
            if (vUrlWinNoInfoSql.Length != 0)
            {
                myCommand.Parameters.AddWithValue("?", TxtUrlWinNoInfo.Value.Trim());
            }
            myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
            // The session values and the alert are set only when exactly one row changed; the keys
            // start with D3 for both games.
            if (myCommand.ExecuteNonQuery() == 1)
            {
                Session["D3winno"] = Ttmwinno.Text;
                Session["D3windate"] = Ttmwindate.Text + " " + TtmwindateTH.Value + ":" + TtmwindateTM.Value;
                Session["D3Message"] = TtmManageMemo.Text;
                Session["D3winName"] = TtmwinName.Text;
                Response.Write("<script>alert('下期开奖信息设置完成！')</script>");

            }
            // Page_Load has already ended the request for any other level; "d3" is passed for
            // either game.
            if (Session["AdminLevel"].ToString() == "0")
            {
                SystemItemClass Itemclass = new SystemItemClass();
                Itemclass.LoginCheck(this.Page, Session["CoNo"].ToString(), "d3", myConnection);
            }
            myConnection.Close();     //关闭数据库
        }
        catch (OleDbException eS)
        {
            myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('提示信息！ " + eS.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception eX)
        {

            // A non-numeric draw number makes int.Parse throw before the connection opens; closing
            // an already closed connection has no effect.
            if (myConnection != null) myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('错误信息！ " + eX.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    protected void ContDateS_DayRender(object sender, DayRenderEventArgs e)
    {


    }
    protected void Button2_Click(object sender, EventArgs e)
    {

    }

    protected void ContDateS_Unload(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Saves only the public memo and the manager memo of the company's next-draw row, leaving draw
    /// times and results as they are.
    /// </summary>
    protected void ButEssage_Click(object sender, EventArgs e)
    {
        try
        {
            string stSql = "";
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        stSql = "Update D3NoWin  set tmwinmemo =?,tmManageMemo =?  where CoNo = ? ";
                        break;
                    case "p3":
                        stSql = "Update P3NoWin  set tmwinmemo =?,tmManageMemo =?  where CoNo = ? ";
                        break;
                    default:
                        return;
                }
            }
            else
            {
                return;
            }
            // The connection opens only after a valid game has chosen the SQL, so an unknown gt
            // returns with nothing open.
            myConnection.Open();   //打开数据库由于连接共享池的原因要手动关闭
            OleDbCommand myCommand = new OleDbCommand(stSql, myConnection);
            myCommand.Parameters.AddWithValue("?", Ttmwinmemo.Text);
            myCommand.Parameters.AddWithValue("?", TtmManageMemo.Text);
            myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
            if (myCommand.ExecuteNonQuery() == 1)
            {
                // Only D3Message is refreshed; the other next-draw session values keep what
                // ButData_Click last stored.
                Session["D3Message"] = TtmManageMemo.Text;
                Response.Write("<script>alert('信息设置完成！')</script>");

            }

            myConnection.Close();     //关闭数据库
        }
        catch (OleDbException eS)
        {
            myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('提示信息！ " + eS.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception eX)
        {


            // This branch handles errors other than OLE DB ones, and it does not close the
            // connection.
            Response.Write("<script>alert('错误信息！ " + eX.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }
}

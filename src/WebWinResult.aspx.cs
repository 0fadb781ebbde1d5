/*
 * Lists the results of one of two games as a paged HTML table for one company, and lets an
 * administrator delete a result. The game comes from the gt query value, d3 or p3. Page_Load sets
 * the caption, builds the OLE DB connection from application state and calls ImageShow. ImageShow
 * loads every row of the game's view, computes the page count and appends up to ten rows for the
 * requested page. The company comes either from the CoNo query value, with no login check and no
 * delete column, or from the session after a manager login check, where admin flags add a delete
 * column. Each delete LinkButton is rebuilt on every request so its Command event reaches
 * UseDel_Command, which reads mCoNo and mAdminLevelSys set earlier in the same request.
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

public partial class adminZ_WebOter_WebWinResult : System.Web.UI.Page
{
    /// <summary>
    /// Filled only in ImageShow's session branch; UseDel_Command passes it as the Cono parameter.
    /// </summary>
    string mCoNo = "";
    /// <summary>
    /// PageRow times PageCol gives the rows per page, 10 × 1 = 10.
    /// </summary>
    int PageRow = 10;
    int PageCol = 1;
    OleDbConnection myConnection;
    /// <summary>
    /// Set to 1 only in ImageShow's session branch when both admin session flags are "0"; 1 adds
    /// the header cell and a delete button on each row.
    /// </summary>
    private int mAdminLevelSys;
    private int NowPage;
    /// <summary>
    /// Only index 0 is read, as the background of each of the three ball cells.
    /// </summary>
    private string[] imagesball;
    protected void Page_Load(object sender, EventArgs e)
    {
        imagesball = new string[49];
        imagesball[0] = "../imagesBall/r.gif";
        imagesball[1] = "../imagesBall/r.gif";
        imagesball[2] = "../imagesBall/r.gif";
        imagesball[3] = "../imagesBall/r.gif";
        imagesball[4] = "../imagesBall/r.gif";
        imagesball[5] = "../imagesBall/r.gif";
        imagesball[6] = "../imagesBall/r.gif";
        imagesball[7] = "../imagesBall/r.gif";
        imagesball[8] = "../imagesBall/r.gif";
        imagesball[9] = "../imagesBall/r.gif";

        // ToLower makes the match case-insensitive. A missing gt value throws
        // NullReferenceException. Any value other than d3 or p3 returns before the connection
        // exists, so no data rows are drawn.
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

        // The connection string is read from application state on every request; the connection is
        // not opened yet.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

        if (Request.QueryString["Pageid"] == null)
        { NowPage = 1; }
        else
        {
            // A non-numeric Pageid makes int.Parse throw FormatException. A value of 0 or below
            // gives a negative row index k in ImageShow, so no rows are drawn. With Pageid=0, k
            // runs from -10 to -1.
            NowPage = int.Parse(Request.QueryString["Pageid"]);
        }

        // The connection is open only while ImageShow runs; UseDel_Command opens it again during
        // the postback event, which comes after Page_Load.
        myConnection.Open();
        ImageShow(NowPage);
        myConnection.Close();
    }

     //處理刪除数据的代码=================================
    protected void UseDel_Command(object sender, CommandEventArgs e)
    {
        // The delete button's CommandName carries the row's UserId, and its CommandArgument
        // carries its TmNo. TmNo is used below as Tmdateno.
        try
        {
            // On the CoNo query branch this stays 0, so the click silently does nothing.
            if (mAdminLevelSys == 0)
            { return; }

            // When the application flag is "1", only an alert is written and nothing is queried or
            // deleted.
            if (Application["SystemDemoMode"].ToString() == "1")
            { Response.Write("<script>alert('系统为演示！\\r用户基本信息不充许修改！')</script>"); return; }

            string LStrSql = "";

            myConnection.Open();
            OleDbCommand myCommand;
            string vUserId = "";
            string vTmNo = "";
            LinkButton vLinkButton = (LinkButton)sender;
            vUserId = e.CommandName;
            vTmNo = e.CommandArgument.ToString();

            HtmlTableRow vHtmlTableRow;
            // Walks up from the button to its cell and then its row, which matches how ImageShow
            // nests them. That row is removed from TableA after the delete succeeds.
            HtmlTableCell vHtmlTableCell = (HtmlTableCell)vLinkButton.Parent;
            vHtmlTableRow = (HtmlTableRow)vHtmlTableCell.Parent;
            long vTmRecordCount = 0;

            // Each of the three switches picks the d3 or p3 table. The two count queries must both
            // return zero before the delete runs.
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    LStrSql = "select count(*) as recordnum from D3Win   Where Cono = ? and  Tmdateno = ? ";
                    break;
                case "p3":
                    LStrSql = "select count(*) as recordnum from P3Win   Where Cono = ? and  Tmdateno = ? ";
                    break;
                default:
                    return;
            }

            // OLE DB parameters are positional, so the AddWithValue calls must follow the order of
            // the ? marks: Cono first, then Tmdateno.
            myCommand = new OleDbCommand(LStrSql, myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", vTmNo);
            // The count comes back as an object and is parsed through its string form into a long.
            vTmRecordCount = long.Parse(myCommand.ExecuteScalar().ToString());

            // Any matching win record for this company and period blocks the delete; the
            // connection is closed before returning.
            if (vTmRecordCount != 0)
            {
                myConnection.Close();
                Response.Write("<script>alert('本期已有投注金额！请先打开[设置]->[历史数据]->[数据管理]->删除当期投注!')</script>");
                return;
            }

            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    LStrSql = "select count(*) as recordnum from D3WinManage   Where Cono = ? and  Tmdateno = ? ";
                    break;
                case "p3":
                    LStrSql = "select count(*) as recordnum from P3WinManage   Where Cono = ? and  Tmdateno = ? ";
                    break;
                default:
                    return;
            }

            myCommand = new OleDbCommand(LStrSql, myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", vTmNo);
            // Second check against the game's WinManage table, with the same two parameters in the
            // same order.
            vTmRecordCount = long.Parse(myCommand.ExecuteScalar().ToString());

            if (vTmRecordCount != 0)
            {
                myConnection.Close();
                Response.Write("<script>alert('本期已有投注金额！请先打开[设置]->[历史数据]->[数据管理]->删除当期投注!')</script>");
                return;
            }

            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    // The delete filters only on Cono and userid, so every row with that UserId
                    // for the company is removed.
                    LStrSql = "delete from D3NoKJ   Where Cono = ?  AND userid = ? ";
                    break;
                case "p3":
                    LStrSql = "delete from P3NoKJ   Where Cono = ?  AND userid = ? ";
                    break;
                default:
                    return;
            }

            myCommand = new OleDbCommand(LStrSql, myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", vUserId);
            myCommand.ExecuteNonQuery();
            myConnection.Close();

            // Dropping the row from the server-side table means this response already omits it
            // without a reload.
            TableA.Rows.Remove(vHtmlTableRow);
            Response.Write("<script>alert('删除完成！')</script>");

        }
        catch (System.Data.OleDb.OleDbException e1)
        {
            // Single quotes and CR-LF pairs are replaced by spaces so the message fits inside the
            // single-quoted JavaScript string of alert. For example, can't becomes can t.
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + e1.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception e1)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + e1.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Queries every result row for one company and renders only the slice for LNowPage into
    /// TableA. The CoNo query value chooses the branch. The two branches differ in where the
    /// company comes from and whether a login check and admin flags apply.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        string LStrSql = "";
        // The row index k below reads NowPage, so it must hold the requested page first.
        this.NowPage = LNowPage;

        if (Request.QueryString["CoNo"] != null)
        {
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    // TmNo DESC puts the highest TmNo on page 1.
                    LStrSql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_D3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                    break;
                case "p3":
                    LStrSql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_P3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                    break;
                default:
                    return;
            }

            OleDbDataAdapter myCommand = new OleDbDataAdapter(LStrSql, myConnection);
            // The company comes straight from the query string; mCoNo and mAdminLevelSys keep
            // their defaults in this branch.
            myCommand.SelectCommand.Parameters.AddWithValue("?", Request.QueryString["CoNo"]);
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "TmNoKJ");

            // Integer division happens before the result becomes a double. With 25 rows, (25 - 1)
            // / 10 + 1 = 3 pages. With 0 rows, -1 / 10 truncates to 0, so there is still 1 page.
            double vPageCount = (myDataSet.Tables["TmNoKJ"].Rows.Count - 1) / (PageRow * PageCol) + 1;

            #region  设置Select
            // The dropdown is filled only on the first request; on postbacks it keeps the items
            // and selection from the earlier response.
            if (!Page.IsPostBack)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < vPageCount; i++)
                {
                    int j = i + 1;
                    DDPage.Items.Add(j.ToString());
                }
                // If the requested page is past the end, the dropdown shows the last page. NowPage
                // stays unchanged, though, so k starts beyond the row count and no data rows are
                // drawn. With 3 pages and page 5, k starts at 40 for 25 rows.
                if (LNowPage > vPageCount)
                { DDPage.Value = vPageCount.ToString(); }
                else
                { DDPage.Value = LNowPage.ToString(); }
            }
            #endregion

            // Widens the third header cell and adds an extra header cell to the second header row,
            // so TableA must already have at least two rows with enough cells.
            if (mAdminLevelSys == 1)
            {
                TableA.Rows[0].Cells[2].Attributes.Add("colSpan", "8");
                HtmlTableCell vTd2 = new HtmlTableCell();
                vTd2.Attributes.Add("align", "center");
                vTd2.InnerText = "操作";
                TableA.Rows[1].Cells.Add(vTd2);
            }

            for (int i = 0; i < PageRow; i++)	//	循环输出每行
            {
                HtmlTableRow vtr = new HtmlTableRow();
                for (int j = 0; j < PageCol; j++)	//	循环输出一行中的每个单元
                {
                    // Maps a page position to a row in the result. For page 2, i = 3, j = 0: 10 ×
                    // 1 × (2 - 1) + 3 × 1 + 0 = 13.
                    int k = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                    // Skips indexes past the last row, which fills the last page only partly, and
                    // skips negative indexes from page numbers below 1.
                    if ((k < myDataSet.Tables["TmNoKJ"].Rows.Count) && (k > -1))
                    {
                        DataRow myrow = myDataSet.Tables["TmNoKJ"].Rows[k];

                        HtmlTableCell vtd = new HtmlTableCell();
                        vtd.Attributes.Add("class", "m_mem_ed");
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + myrow["TmWinName"].ToString() + "</FONT></P>";
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Attributes.Add("class", "m_mem_ed");
                        // DateTime.Parse uses the current culture; a null or unparsable value
                        // throws FormatException. The output has a two-digit year.
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + DateTime.Parse(myrow["Tmdate"].ToString()).ToString("yy-MM-dd") + "</FONT></P>";
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZma"].ToString();
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZmb"].ToString();
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZmc"].ToString();
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + myrow["TmZmSum"].ToString() + "</FONT></P>";
                        vtr.Controls.Add(vtd);


                        vtd = new HtmlTableCell();
                        // Maps the codes dr, sa and he to a one-character label, green for dr and
                        // blue for the others. Any other value gives an empty paragraph. The next
                        // two cells repeat this for the B and C columns.
                        switch (myrow["TmZmAXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        switch (myrow["TmZmBXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        switch (myrow["TmZmCXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);




                        //增加删除按钮
                        if (mAdminLevelSys == 1)
                        {
                            vtd = new HtmlTableCell();
                            vtd.Width = "30";
                            vtd.Attributes.Add("align", "center");
                            vtd.Attributes.Add("class", "ball_td");
                            LinkButton vLinkButton = new LinkButton();
                            // The ID comes from UserId, so the button rebuilt on postback gets the
                            // same ID and ASP.NET can route the click to it.
                            vLinkButton.ID = "UserDel" + myrow["UserId"].ToString();
                            vLinkButton.Text = "删除";
                            // ImageShow runs in Page_Load on every request, so this button and its
                            // handler exist again before postback events are raised.
                            vLinkButton.Command += new CommandEventHandler(UseDel_Command);
                            vLinkButton.CommandName = myrow["UserId"].ToString();
                            vLinkButton.CommandArgument = myrow["TmNo"].ToString();
                            // The click posts back only when the client-side User_Delete function
                            // returns true.
                            vLinkButton.OnClientClick = "javascript:return User_Delete();";
                            vtd.Controls.Add(vLinkButton);
                            vtr.Controls.Add(vtd);
                        }

                    }
                }

                vtr.Attributes.Add("class", "m_bc_ed");
                // Rows past the data get no cells and are not appended, so the last page shows
                // only its real rows.
                if (vtr.Controls.Count > 0)
                {
                    TableA.Rows.Add(vtr);
                }

            }//end for

            // The total page count is shown in ContSumPage.
            ContSumPage.Text = vPageCount.ToString();	//总页数
        }
        else
        {
            // When the login check returns false, the method returns before anything is queried,
            // so the table gets no data rows.
            SystemItemClass Itemclass = new SystemItemClass(Application["TimeZone"].ToString());
            Itemclass.SqlConn = Application["MySqlConn"].ToString();
            if (!Itemclass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }
            // Stored in mCoNo so that UseDel_Command, which runs later in the same request,
            // filters by the logged-in company.
            mCoNo = Session["CoNo"].ToString();
            // The non-short-circuit & reads both session values, so both keys must exist or
            // ToString throws. Only when both are "0" do the delete column and the CmdAddWinResul
            // control appear.
            if (Session["AdminLevel"].ToString() == "0" & Session["AdminHelper"].ToString() == "0")
            { mAdminLevelSys = 1; CmdAddWinResul.Visible = true; }

            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    LStrSql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_D3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                    break;
                case "p3":
                    LStrSql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_P3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                    break;
                default:
                    return;
            }
            OleDbDataAdapter myCommand = new OleDbDataAdapter(LStrSql, myConnection);
            // The session value is passed as-is; it must match what mCoNo holds, since deletes use
            // mCoNo.
            myCommand.SelectCommand.Parameters.AddWithValue("?", Session["CoNo"]);
            //填充dataset中的表格
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "TmNoKJ");

            // Same page arithmetic as in the CoNo branch: 25 rows give 3 pages.
            double vPageCount = (myDataSet.Tables["TmNoKJ"].Rows.Count - 1) / (PageRow * PageCol) + 1;

            #region  设置Select
            // First-request-only fill, with the past-the-end page shown as the last page, as in
            // the CoNo branch.
            if (!Page.IsPostBack)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < vPageCount; i++)
                {
                    int j = i + 1;
                    DDPage.Items.Add(j.ToString());
                }
                if (LNowPage > vPageCount)
                { DDPage.Value = vPageCount.ToString(); }
                else
                { DDPage.Value = LNowPage.ToString(); }
            }
            #endregion

            // On this branch mAdminLevelSys can be 1, so the extra header cell is added here for
            // the delete column.
            if (mAdminLevelSys == 1)
            {
                TableA.Rows[0].Cells[2].Attributes.Add("colSpan", "8");
                HtmlTableCell vTd2 = new HtmlTableCell();
                vTd2.Attributes.Add("align", "center");
                vTd2.InnerText = "操作";
                TableA.Rows[1].Cells.Add(vTd2);
            }

            for (int i = 0; i < PageRow; i++)	//	循环输出每行
            {
                HtmlTableRow vtr = new HtmlTableRow();
                for (int j = 0; j < PageCol; j++)	//	循环输出一行中的每个单元
                {
                    // Same row index as above: page 3, i = 0 gives 20.
                    int k = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                    if ((k < myDataSet.Tables["TmNoKJ"].Rows.Count) && (k > -1))
                    {
                        DataRow myrow = myDataSet.Tables["TmNoKJ"].Rows[k];

                        HtmlTableCell vtd = new HtmlTableCell();
                        vtd.Attributes.Add("class", "m_mem_ed");
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + myrow["TmWinName"].ToString() + "</FONT></P>";
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Attributes.Add("class", "m_mem_ed");
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + DateTime.Parse(myrow["Tmdate"].ToString()).ToString("yy-MM-dd") + "</FONT></P>";
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZma"].ToString();
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZmb"].ToString();
                        vtr.Controls.Add(vtd);


                        vtd = new HtmlTableCell();
                        vtd.Width = "40";
                        vtd.Attributes.Add("background", imagesball[0]);
                        vtd.Attributes.Add("align", "center");
                        vtd.Attributes.Add("class", "ball_td");
                        vtd.InnerHtml = myrow["TmZmc"].ToString();
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + myrow["TmZmSum"].ToString() + "</FONT></P>";
                        vtr.Controls.Add(vtd);


                        vtd = new HtmlTableCell();
                        switch (myrow["TmZmAXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        switch (myrow["TmZmBXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);

                        vtd = new HtmlTableCell();
                        switch (myrow["TmZmCXa"].ToString())
                        {
                            case "dr":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                break;
                            case "sa":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                break;
                            case "he":
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                break;
                            default:
                                vtd.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                break;
                        }
                        vtr.Controls.Add(vtd);

                        //增加删除按钮
                        if (mAdminLevelSys == 1)
                        {
                            vtd = new HtmlTableCell();
                            vtd.Width = "30";
                            vtd.Attributes.Add("align", "center");
                            vtd.Attributes.Add("class", "ball_td");
                            LinkButton vLinkButton = new LinkButton();
                            // Each delete button is keyed by UserId; its handler is attached again
                            // on every request, as in the CoNo branch.
                            vLinkButton.ID = "UserDel" + myrow["UserId"].ToString();
                            vLinkButton.Text = "删除";
                            vLinkButton.Command += new CommandEventHandler(UseDel_Command);
                            vLinkButton.CommandName = myrow["UserId"].ToString();
                            vLinkButton.CommandArgument = myrow["TmNo"].ToString();
                            vLinkButton.OnClientClick = "javascript:return User_Delete();";
                            vtd.Controls.Add(vLinkButton);
                            vtr.Controls.Add(vtd);
                        }

                    }
                }

                vtr.Attributes.Add("class", "m_bc_ed");
                // Empty rows past the data are left out here too.
                if (vtr.Controls.Count > 0)
                {
                    TableA.Rows.Add(vtr);
                }

            } //endfor
            // The page count label is set even when the table body is empty.
            ContSumPage.Text = vPageCount.ToString();	//总页数
        } 
    }
}

/*
 * Renders an admin page that lists the open bets of one game, chosen by the gt query value. The
 * bets appear as paged rows of an HTML table, followed by a subtotal row for the page and a total
 * row for all matching bets. Page_Load checks the query, the admin login and the ChipList session
 * right, then opens the shared OleDb connection, calls ImageShow and then ImageSum, and closes it.
 * Both helpers build the same game and user-level filters from the query string and from the CoNo
 * and class_id session values, so the listed rows and the totals cover the same bets. Errors are
 * reported as a JavaScript alert written into the response.
 */
using System;
using System.Data;
using System.Web.Profile;



public class adminZ_WebOter_ztoday_chip_list : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label LabGameCaption;
    /// <summary>
    /// Lists page numbers from 1 to the page count; it is refilled only on a first request, so on
    /// postback it keeps its items from view state.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    /// <summary>
    /// Receives the page count computed in ImageShow.
    /// </summary>
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.WebControls.Label LabReftime;
    protected System.Web.UI.HtmlControls.HtmlSelect retime;
    /// <summary>
    /// Bet rows are inserted into this table from index 1 onward, and the subtotal and total rows
    /// are appended at its end.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Page_Load creates and opens this connection; ImageShow and ImageSum both use it and expect
    /// it to be open already.
    /// </summary>
    private System.Data.OleDb.OleDbConnection myConnection;
    /// <summary>
    /// Current page number, counted from 1, taken from the Pageid query value.
    /// </summary>
    private int NowPage;

    /// <summary>
    /// Typed accessor over Context.Profile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile;}
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance;}
    }
    //屏幕总行数
    private int PageRow = 10;
    //屏幕总列数
    private int PageCol = 1;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a gt value the page adds nothing, and the login check below is not reached.
            if (string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                return;
            }
            // Only d3 and p3 are accepted, in any letter case; each picks a caption here, and the
            // same switch in ImageShow and ImageSum picks the view to query.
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

            //读取每页行数

            PageRow = int.Parse(Application["MyShowPageRowNumber"].ToString());


            //连接数据库
            myConnection = new System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());

            // SqlConn must be set before Manage_Login_Verification is called below.
            SystemItemClass PLSystemItem= new SystemItemClass(Application["TimeZone"].ToString());
            PLSystemItem.SqlConn = Application["MySqlConn"].ToString();

            //验证管理员是否已登录
            if (!PLSystemItem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            {
                return;
            }

            // A ChipList value of 0 sends the browser back; a missing session value throws here
            // and the general catch reports it.
            if (Session["ChipList"].ToString() == "0")
            {
                //没权限
                Response.Write("<script>history.back()</script>");
                return;
            }

            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                // A non-numeric Pageid throws and is reported as an error alert; zero or negative
                // numbers pass through, and ImageShow then finds no rows for them.
                NowPage = int.Parse(Request.QueryString["Pageid"]);
            }
            
            // The connection stays open across both calls. ImageShow adds the bet rows and the
            // subtotal row before ImageSum appends the total row, so this call order sets the row
            // order in TableA.
            myConnection.Open();
            ImageShow(NowPage);
            ImageSum();
            myConnection.Close();
            
        }
        catch (System.Data.OleDb.OleDbException err)
        {
            //数据库错误
            Response.Write("<script>alert('提示信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            //错误提示
            Response.Write("<script>alert('错误信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }
    
    //显示当前记录
    private void ImageShow(int LNowPage)
    {
        // Loads every matching bet into a DataSet, fills the page dropdown, then adds up to
        // PageRow * PageCol rows from this page's slice. The three accumulators sum only the rows
        // shown, so the subtotal covers this page alone, unlike the total from ImageSum.
        int tSumRow = 0;
        double tSumtmje = 0;
        double tSumTmwinje = 0;
        try
        {
            // Keeps the field equal to the argument so the slice index below uses the requested
            // page.
            NowPage = LNowPage;
            //查询条件
            string strWhere = "";
            // The ltype values LA to LD add a filter on UserLevel 0 to 3; any other value, or
            // none, lists every level. ImageSum repeats this switch, and the two must stay the
            // same.
            switch (Request.QueryString["ltype"])
            {
                case "LA":
                    strWhere = "and UserLevel =\u30000";
                    break;
                case "LB":
                    strWhere = "and UserLevel =\u30001";
                    break;
                case "LC":
                    strWhere = "and UserLevel =\u30002";
                    break;
                case "LD":
                    strWhere = "and UserLevel =\u30003";
                    break;
                default:
                    strWhere = "";
                    break;
            }
             
            String MySelect = "";
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    // The query shows UserLevel 0, 1 and 2 as A, B and C, and every other value as
                    // D; the newest bets come first by sysid.
                    MySelect = "SELECT  sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno,tmnoMemo, tmje, TmTypePl,tmwinje, TmTypeFs, UserId,UserName, userDate,TmClassId ,TmClassName,IpAddress,"
                            + "iif(UserLevel=0,'A',iif(UserLevel=1,'B',iif(UserLevel=2,'C','D'))) AS UserLevel  FROM v_D3Win  WHERE CoNo=? and class_id like ?  " + strWhere
                            + " and  ManageDelete =0 and manageover = 0  ORDER BY sysid DESC ";
                    break;
                case "p3":
                    MySelect = "SELECT  sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno,tmnoMemo, tmje, TmTypePl,tmwinje, TmTypeFs, UserId,UserName, userDate,TmClassId ,TmClassName,IpAddress,"
                            + "iif(UserLevel=0,'A',iif(UserLevel=1,'B',iif(UserLevel=2,'C','D'))) AS UserLevel  FROM v_P3Win  WHERE CoNo=? and class_id like ?  " + strWhere
                         + " and  ManageDelete =0 and manageover = 0  ORDER BY sysid DESC ";
                    break;
                default:
                    return;
            }


            System.Data.OleDb.OleDbDataAdapter myCommand = new System.Data.OleDb.OleDbDataAdapter(MySelect, myConnection);
            // OleDb binds ? placeholders by position, not by name, so these two parameters must
            // stay in the same order as CoNo and class_id in the query.
            myCommand.SelectCommand.Parameters.AddWithValue("CoNo", Convert.ToString(Session["CoNo"]));
            // The appended % makes class_id a prefix match: a session value of 12 also matches 120
            // and 12A.
            myCommand.SelectCommand.Parameters.AddWithValue("class_id", Session["class_id"].ToString() + "%");

            //创建数据集
            System.Data.DataSet myDataSet = new DataSet();
            // All matching rows are loaded and paging happens in memory. The page count below uses
            // integer division: with PageRow 10 and PageCol 1, 23 rows give (23 - 1) / 10 + 1 = 3
            // pages, 10 rows give 1, and 0 rows give -1 / 10 + 1 = 1, because the division
            // truncates toward zero.
            myCommand.Fill(myDataSet, "tmWin");

            //读取总页数
            double Page_Count = (myDataSet.Tables["tmWin"].Rows.Count - 1) / (PageRow * PageCol) + 1;

            if (!IsPostBack)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < Page_Count; i++)
                {
                    //添加分页
                    int j = i + 1;
                    DDPage.Items.Add(j.ToString());
                }

                // A page past the end selects the last page in the dropdown, but the rows below
                // still use LNowPage, so no bet rows are shown for it.
                if (LNowPage > Page_Count)
                {
                    DDPage.Value = Page_Count.ToString();
                }
                else
                {
                    DDPage.Value = LNowPage.ToString();
                }
            }
            

            // trNumber never changes; it offsets every insert by one so the table's first row
            // stays ahead of the bet rows.
            int trNumber = 1;
            //共多少行
            for (int i = 0; i < PageRow; i++)
            {
                System.Web.UI.HtmlControls.HtmlTableRow trRow = new System.Web.UI.HtmlControls.HtmlTableRow();
             
                
                //一行内共多少列
                for (int j = 0; j < PageCol; j++)
                {
                    //记录所读取的记录数在dataset数据集合中的序列号
                    //tt主要作用：当数据集中只有3条记录时，第一页中每行10条记录，
                    //每行要读取10条数据，但是实际只有3条记录，不足的记录造成异常
                    //因为当数据集中不满一行时，程序就会出错
                    int tt = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                    // tt is the row's index in the whole result. With PageRow 10, PageCol 1 and
                    // page 2, loop row i = 3 reads 10 * 1 * 1 + 3 * 1 + 0 = 13. An index past the
                    // end or below zero leaves trRow empty.
                    if (tt < myDataSet.Tables["tmWin"].Rows.Count && tt > -1)
                    {
                        //当第一页只有1行、8条记录时，第二行、第三行就不能再读记录了，就跳过这里
                        DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[tt];


                        //处理购买人信息
                        System.Web.UI.HtmlControls.HtmlTableCell tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                        // Buyer cell: user id, name and IP address, each HTML-encoded.
                        tcCell1.InnerHtml = "<P align=\"center\">" + Server.HtmlEncode(myDataRow["UserId"].ToString()) + "  <font color=\"#800000\">" + Server.HtmlEncode(myDataRow["userName"].ToString()) + "</FONT><br/>" + Server.HtmlEncode(myDataRow["IpAddress"].ToString()) +"</P>";
                        trRow.Controls.Add(tcCell1);

                        //处理注单号信息
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                        
                        // The bet number becomes a show_more link only when EditChip is 1 and
                        // AdminHelper is 0. The date shows only the day of the month and the time.
                        if (Session["EditChip"].ToString() == "1"&& Session["AdminHelper"].ToString() == "0")
                        {//编辑权限
                            tcCell1.InnerHtml = "<P align=\"center\"> <A onclick=\"show_more('TmClassId=" + myDataRow["TmClassId"].ToString() + "&ChipId=" + myDataRow["sysid"].ToString() + "');\"  runat=\"server\" href=\"javascript:\">" + myDataRow["sysid"].ToString() + "</A><br><font color=\"#800000\">" + DateTime.Parse(myDataRow["userDate"].ToString()).ToString("dd HH:mm:ss") + "</FONT></P>";
                        }
                        else
                        {
                            tcCell1.InnerHtml = "<P align=\"center\"> " + myDataRow["sysid"].ToString() + "  <br><font color=\"#800000\">" + DateTime.Parse(myDataRow["userDate"].ToString()).ToString("dd HH:mm:ss") + "</FONT></P>";
                        }
                        trRow.Controls.Add(tcCell1);

                        //彩类
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                        tcCell1.InnerHtml = "<P align=\"center\">" + Server.HtmlEncode(myDataRow["TmClassName"].ToString()) + "</P>";
                        trRow.Controls.Add(tcCell1);

                    
                        //处理注单信息
                        //处理输入方式
                        String tmnouser = "";
                        // Maps input-method codes 0 to 3 to labels; any other code gets the
                        // fallback label.
                        switch (myDataRow["tmnouser"].ToString())
                        {
                            case "0":
                                tmnouser = "普通输入";
                                break;
                            case "1":
                                tmnouser = "超快速输入";
                                break;
                            case "2":
                                tmnouser = "快速输入";
                                break;
                            case "3":
                                tmnouser = "外接输入";
                                break;
                            default:
                                tmnouser = "其它输入";
                                break;
                        }
                        
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                      
                        // Draw number, bet memo and odds. The format 0.### keeps up to three
                        // decimals and drops trailing zeros, so 1.500 shows as 1.5.
                        tcCell1.InnerHtml = "<P align=\"center\">第" + Server.HtmlEncode(myDataRow["tmDateNo"].ToString()) + "期 <font color=\"#800000\"><B> " + Server.HtmlEncode(myDataRow["tmnoMemo"].ToString()) + "</B> </font> @ <font color=\"#800000\"><B>" + decimal.Parse(myDataRow["TmTypePl"].ToString()).ToString("0.###") + " </B></font><br><font color=\"#000080\">" + tmnouser + "</FONT></P>";
                        trRow.Controls.Add(tcCell1);
                        
                        //处理会员级别
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                       
                        // UserLevel already holds the letter produced by the query.
                        tcCell1.InnerHtml = "<P align=\"center\">" + myDataRow["UserLevel"].ToString() + "  </P>";
                        trRow.Controls.Add(tcCell1);

                        //处理号码类型
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                      
                        tcCell1.InnerHtml = "<P align=\"center\">" + Server.HtmlEncode(myDataRow["TmTypeFs"].ToString()) + "  </P>";
                        trRow.Controls.Add(tcCell1);
                        
                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                        
                        // The stake and the win amount are the last two of the eight cells in each
                        // row; the subtotal and total rows fill these same columns.
                        tcCell1.InnerHtml = "<P align=\"right\">" + myDataRow["tmje"].ToString() + "</P>";
                        trRow.Controls.Add(tcCell1);

                        tcCell1 = new System.Web.UI.HtmlControls.HtmlTableCell();
                        
                        tcCell1.InnerHtml = "<P align=\"right\">" + myDataRow["tmwinje"].ToString() + "</P>";
                        trRow.Controls.Add(tcCell1);

                        // A value that does not parse as a double throws here; the general catch
                        // then ends the listing before the subtotal row is added.
                        tSumtmje = tSumtmje + double.Parse(myDataRow["tmje"].ToString());
                        tSumTmwinje = tSumTmwinje + double.Parse(myDataRow["tmwinje"].ToString());
                        tSumRow++;

                        // Client-side highlight handlers for click, hover and leave.
                        trRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        trRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        trRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
                        trRow.Attributes.Add("class", "m_rig");
                        
                    }

                    //行中有不显示内容时，不要新添加下面这振数据
                    if (trRow.Controls.Count > 0)
                    {
                        // A row is inserted only if it received cells. With PageCol 1, j is 0, so
                        // the index is i + 1 and loop row 0 lands at position 1. Filled rows run
                        // from i = 0 without gaps, so they stay in order.
                        TableA.Rows.Insert((i * ((j + 1)) + trNumber), trRow);
                    }

                }

               
               

            }
            // Shows the page count in its own label.
            ContSumPage.Text = "" + Page_Count;

            
            System.Web.UI.HtmlControls.HtmlTableCell tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
            System.Web.UI.HtmlControls.HtmlTableRow tRow = new System.Web.UI.HtmlControls.HtmlTableRow();

            // Subtotal row: a label cell, a count cell spanning 5 columns, then the two sums. Its
            // 8 columns line up with the 8 cells of each bet row.
            tCell.InnerHtml = "<P   align=\"center\">小计</P>";
            tRow.Controls.Add(tCell);

            tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
            tCell.ColSpan = 5;
            tCell.InnerHtml = "<P   align=\"right\">" + tSumRow.ToString() + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
            tCell.InnerHtml = "<P   align=\"right\">" + tSumtmje.ToString() + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
            tCell.InnerHtml = "<P   align=\"right\">" + tSumTmwinje.ToString() + "</P>";
            tRow.Controls.Add(tCell);
            
            tRow.Attributes.Add("class", "m_rig_re");

            // Appended after the bet rows; ImageSum then appends the total row after this one.
            TableA.Rows.Add(tRow);


        }
        catch (System.Data.OleDb.OleDbException err)
        {
            //数据库错误
            Response.Write("<script>alert('提示信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            //错误提示
            Response.Write("<script>alert('错误信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

      
    //统计数据
    private  void ImageSum()
    {
        // Adds one total row covering every bet that matches the same filters as ImageShow, not
        // just the current page. It runs a single aggregate command on the connection that
        // Page_Load opened.
        try
        {
            //查询条件
            string strWhere = "";
            // Same ltype filter as in ImageShow; the two must match for the total to cover the
            // listed bets.
            switch (Request.QueryString["ltype"])
            {
                case "LA":
                    strWhere = "and UserLevel =\u30000";
                    break;
                case "LB":
                    strWhere = "and UserLevel =\u30001";
                    break;
                case "LC":
                    strWhere = "and UserLevel =\u30002";
                    break;
                case "LD":
                    strWhere = "and UserLevel =\u30003";
                    break;
                default:
                    strWhere = "";
                    break;
            }

            string MySelect = "";
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":

                    // Like the listing query, the total leaves out bets flagged ManageDelete or
                    // manageover.
                    MySelect = "SELECT  count(sysid) as rcount, sum(tmje) as tmje, sum(tmwinje) as TmTypePl FROM v_D3Win WHERE  CoNo=? and class_id like ? " + strWhere
                            + " and  ManageDelete =0 and manageover = 0  ";
                    break;
                case "p3":

                    // The win sum is aliased TmTypePl, and the total row below reads that alias.
                    MySelect = "SELECT  count(sysid) as rcount, sum(tmje) as tmje, sum(tmwinje) as TmTypePl FROM v_P3Win WHERE  CoNo=? and class_id like ? " + strWhere
                            + " and  ManageDelete =0 and manageover = 0  ";
                    break;
                default:
                    return;
            }
            
            //筛选记录
            System.Data.OleDb.OleDbCommand myOleDbCommand = new System.Data.OleDb.OleDbCommand(MySelect, myConnection);
            // Positional OleDb parameters again, in the order CoNo, then the class_id prefix.
            myOleDbCommand.Parameters.AddWithValue("CoNo", Convert.ToString(Session["CoNo"]));
            myOleDbCommand.Parameters.AddWithValue("class_id", Session["class_id"].ToString() + "%");
            System.Data.OleDb.OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            // An aggregate query without GROUP BY returns exactly one row, so this loop adds one
            // total row even when no bet matches. In that case the count shows 0 and the two sums
            // come back as database nulls, which print as empty text.
            while (myDataReader.Read())
            {
                System.Web.UI.HtmlControls.HtmlTableCell tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
                System.Web.UI.HtmlControls.HtmlTableRow tRow = new System.Web.UI.HtmlControls.HtmlTableRow();

                tCell.InnerHtml = "<P   align=\"center\">总计</P>";
                tRow.Controls.Add(tCell);
                
                tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
                // Same layout as the subtotal row, so the count and both sums sit under the
                // matching columns.
                tCell.ColSpan = 5;
                tCell.InnerHtml = "<P   align=\"right\">" + myDataReader["rcount"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
                tCell.InnerHtml = "<P   align=\"right\">" + myDataReader["tmje"].ToString() + "</P>";
                tRow.Controls.Add(tCell);
             
                tCell = new System.Web.UI.HtmlControls.HtmlTableCell();
                tCell.InnerHtml = "<P   align=\"right\">" + myDataReader["TmTypePl"].ToString() + "</P>";
                tRow.Controls.Add(tCell);
              
                tRow.Attributes.Add("class", "m_rig_re");

                TableA.Rows.Add(tRow);

            }

            // The reader is closed here, before Page_Load closes the connection after this method
            // returns.
            myDataReader.Close();
        }
        catch (System.Data.OleDb.OleDbException err)
        {
            //数据库错误
            Response.Write("<script>alert('提示信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            //错误提示
            Response.Write("<script>alert('错误信息！ " + err.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

}

/*
 * Shows an admin page with one record's drawn numbers and status, and lets an admin start a payout
 * computation. Page_Load checks the "gt" query value and opens an OleDb connection from
 * Application settings. It then verifies the login and requires a Session AdminLevel of "0". On
 * the first request, ImageShow reads the row matching Session CoNo and fills the controls. On
 * postback, ButDataWin_Click passes the connection and session values to ClsTmWinMoneyCompute and
 * reports the result in a script alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;



/// <summary>
/// Implements IRequiresSessionState so Session is available, since every handler here reads values
/// from it.
/// </summary>
public class adminZ_WebOter_webstartwin : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label LabGameCaption;
    protected HtmlTableCell TD1;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
    protected TextBox TmSum;
    protected TextBox TmZmAXa;
    protected TextBox TmZmBXa;
    protected TextBox TmZmCXa;
    protected Button ButDataWin;
    protected HtmlTableCell Msgbox;
    protected HtmlTable Table1;
    protected HtmlForm Form1;
    protected HtmlTable TableA;

    /// <summary>
    /// A missing "gt" value, or one other than "d3" or "p3" after ToLower, returns before the
    /// connection is created and before any login check.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        //判斷管理開設定遊戲類型
        if (string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            return;
        }
        else
        {
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    this.LabGameCaption.Text = "福彩";
                    break;
                case "p3":
                    this.LabGameCaption.Text = "體彩";
                    break;
                default:
                    {
                        //異常動作
                        return;
                    }
            }
        }

        // The connection is created on every request, postbacks included. ButDataWin_Click runs
        // after Page_Load in the same request and opens this object.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

        SystemItemClass Itemclass = new SystemItemClass(Application["TimeZone"].ToString());
        Itemclass.SqlConn = Application["MySqlConn"].ToString();

        // A false result from the login verification ends processing here, before the permission
        // check.
        if (!Itemclass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
        {
            return;
        }

        //判斷登入帳號權限
        if (Session["AdminLevel"].ToString() != "0")
        {
            // Only an AdminLevel of exactly "0" gets past this point. Any other value writes a
            // script that sends the browser back, then ends the response.
            Response.Write("<script>history.back()</script>");
            Response.End();
            return;
        }


        // Each path takes its color by i % 6. For example, i = 7 gives index 1, "r", and i = 10
        // gives index 4, "g". Only the first 11 of the 49 slots are filled; the rest stay null.
        imagesball = new string[49];
        string[] ballColors = new string[6] { "r", "r", "b", "b", "g", "g" };
        for (int i = 0; i < 11; i++)
        {
            imagesball[i] = "../imagesBall/" + ballColors[i % ballColors.Length] + ".gif";
        }

        // The read runs only on the first request, not on postbacks. The finally block closes the
        // connection even if ImageShow throws.
        if (!Page.IsPostBack)
        {

            myConnection.Open();
            try
            {
                ImageShow();
            }
            finally
            {
                myConnection.Close();
            }
        }

    }
    /// <summary>
    /// Chooses the table by the "gt" value; both queries select the same columns. CoNo from the
    /// session is bound as the single positional OleDb parameter, so the "?" name passed to
    /// AddWithValue has no effect.
    /// </summary>
    private void ImageShow()
    {

        


        string Input_SQL = "";       
        string Cn_GameType = "";

        switch (Request.QueryString["gt"].ToLower()) {

            case "d3":
                
                Input_SQL = "SELECT   sysid, tmwinno, tmwindate, " +
                               "  tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmSum," +
                               "TmZmAXa,TmZmBXa,TmZmCXa, TmZmSumxa, TmDate," +
                               "Manageid, ManageName, ManageDate,WinState   FROM D3NoWin where CoNo = ? ";
                
                Cn_GameType = "福彩";

                break;
            case "p3":
                
                
                Input_SQL = "SELECT   sysid, tmwinno, tmwindate, " +
                            "  tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmSum," +
                            "TmZmAXa,TmZmBXa,TmZmCXa, TmZmSumxa, TmDate," +
                            "Manageid, ManageName, ManageDate,WinState   FROM P3NoWin where CoNo = ? ";

                Cn_GameType = "體彩";
                
                break;
            default:
                return;                
          }

        OleDbCommand myCommand = new OleDbCommand(Input_SQL, myConnection);
        myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());

        OleDbDataReader myReader = myCommand.ExecuteReader();



        // Each row overwrites the same controls, so when several rows match, the last one read is
        // what the page shows.
        while (myReader.Read())
        {
            //開獎狀態為1開獎完成
            if (myReader["WinState"].ToString() == "1")
            {
                // WinState "1" shows ButDataWin. "0" and every other value hide it, and any value
                // other than "0" falls to the final message branch.
                TD1.InnerHtml = "<P align=\"center\">" + Cn_GameType + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码-已开奖完成</P>";
                ButDataWin.Visible = true;
            }
            else {

                ButDataWin.Visible = false;

                //開獎狀態為0未開獎
                if (myReader["WinState"].ToString() == "0") { 
               
                    TD1.InnerHtml = "<P align=\"center\">" + Cn_GameType + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码-不能计算派奖</P>";
                    Msgbox.InnerText = "未开奖摇珠-不能计算派奖";
                }else{ 
                    //開獎狀態為2計算奖金
                    TD1.InnerHtml = "<P align=\"center\">" + Cn_GameType + "现在开奖第" + myReader["tmwinno"].ToString() + "期彩球号码-计算奖金已完成，请设置下一期开奖信息！</P>";
                    Msgbox.InnerText = "开奖摇珠后计算奖金已完成-不能计算派奖";
                }
            }
            
            TextBox1.Text = myReader["TmZma"].ToString();
            TextBox2.Text = myReader["TmZmb"].ToString();
            TextBox3.Text = myReader["TmZmc"].ToString();

            TmSum.Text = myReader["TmZmSum"].ToString();

            // The stored codes "dr", "sa" and "he" each map to one display character. Any other
            // value leaves the text box unchanged.
            switch (myReader["TmZmAXa"].ToString())
            {
                case "dr":
                    TmZmAXa.Text = "单";
                    break;
                case "sa":
                    TmZmAXa.Text = "双";
                    break;
                case "he":
                    TmZmAXa.Text = "和";
                    break;
            }
            switch (myReader["TmZmBXa"].ToString())
            {
                case "dr":
                    TmZmBXa.Text = "单";
                    break;
                case "sa":
                    TmZmBXa.Text = "双";
                    break;
                case "he":
                    TmZmBXa.Text = "和";
                    break;
            }
            switch (myReader["TmZmCXa"].ToString())
            {
                case "dr":
                    TmZmCXa.Text = "单";
                    break;
                case "sa":
                    TmZmCXa.Text = "双";
                    break;
                case "he":
                    TmZmCXa.Text = "和";
                    break;
            }
        }
        myReader.Close();
    }
    #region 按鈕功能
    #region[下期已开奖派奖功能]
    /// <summary>
    /// Requires Session CoNo, tmwinno and AdminId. For "d3" or "p3", the number is replaced by the
    /// per-type session value d3winno or p3winno; otherwise tmwinno is kept.
    /// </summary>
    protected void ButDataWin_Click(object sender, EventArgs e)
    {
        try
        {
            string CoNo = Session["CoNo"].ToString();
            string TmWinNo = Session["tmwinno"].ToString();

            switch (Request.QueryString["gt"].ToLower()) {
                case "d3":

                    TmWinNo = Session["d3winno"].ToString();
                    break;
                case "p3":

                    TmWinNo = Session["p3winno"].ToString();

                    break;
                default:
                    break;
            }

            // Relies on the connection object that Page_Load created earlier in this same request.
            myConnection.Open();


            ClsTmWinMoneyCompute TmWinMoneyCompute = new ClsTmWinMoneyCompute();
            TmWinMoneyCompute.TmWinNo = TmWinNo;
            TmWinMoneyCompute.CoNo = CoNo;
            TmWinMoneyCompute.AdminId = Session["AdminId"].ToString();
            TmWinMoneyCompute.GameType = Request.QueryString["gt"].ToLower();
            TmWinMoneyCompute.SetMyConnection = myConnection;

            bool IsComputed;

            // The boolean result only chooses which alert text is written. The connection is
            // closed afterwards on either path.
            IsComputed = TmWinMoneyCompute.WinMoney_Compute();

            if (IsComputed)
            {
                Response.Write("<script>alert('提示信息！\\r 计算/派奖完成! 请在下注历史中核对！ ')</script>");


            }
            else
            {
                Response.Write("<script>alert('提示信息！\\r 计算/派奖未完成! 请重试！ ')</script>");
            }


            myConnection.Close();

        }


        catch (OleDbException SyEx1)
        {
            //系統訊息
            //錯誤訊息
            Response.Write("<script>alert('错误信息！\\r\\n" + SyEx1.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

            // Both catch blocks replace single quotes and CRLF in the message so it stays inside
            // the alert's single-quoted literal on one line. They close the connection only if it
            // is still open, such as after a failure that happened after Open.
            if (myConnection.State == System.Data.ConnectionState.Open)
            {
                myConnection.Close();
            }
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！\\r\\n" + ex.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");

            if (myConnection.State == System.Data.ConnectionState.Open)
            {
                myConnection.Close();
            }
        }

    }
    #endregion
    #endregion

    #region[傳入資料]
    /// <summary>
    /// These typed accessors cast the context's profile and application instance to the site's
    /// generated types.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    //取得Application全域事件
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }


    }
    private string[] imagesball;

    /// <summary>
    /// Created per request in Page_Load and shared by ImageShow and ButDataWin_Click; each of them
    /// opens and closes it around its own work.
    /// </summary>
    private OleDbConnection myConnection;
    #endregion
}

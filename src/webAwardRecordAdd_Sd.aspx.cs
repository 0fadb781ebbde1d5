/*
 * Records a drawn result for the game chosen by gt, for administrators of level "0" only.
 * Page_Load sets the caption, checks the login and level, and creates the connection that
 * TmOk_Click uses. TmOk_Click requires the count in TmNoN to be 3, adjusts the draw number the
 * same way the next-draw setup does, and inserts the three digits, the operator and the time-zone
 * time into D3NoKJ or P3NoKJ for the session's company.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class adminZ_WebOter_webAwardRecordAdd_Sd : System.Web.UI.Page
{

    /// <summary>
    /// Exists only after Page_Load accepts gt; TmOk_Click opens it just before the insert.
    /// </summary>
    OleDbConnection myConnection;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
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
            if (!Itemclass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }

            // Response.End ends the request here, so a lower level never reaches the click
            // handler.
            if (Session["AdminLevel"].ToString() != "0")
            {
                Response.Write("<script>history.back()</script>");
                Response.End();
            }
        }
    }
    protected void TmOk_Click(object sender, EventArgs e)
    {

        try
        {
            // Any value other than 3 gets an alert and no insert; text that is not a number throws
            // and is reported by the general catch.
            int TmNo = int.Parse(TmNoN.Text);
            if (TmNo != 3)
            {
                Response.Write("<script>alert('请写入开奖号吗！')</script>");
                return;
            }


            int vTmwinno = int.Parse(Ttmwinno.Text );
            string vOrderno = "";
            // As on the setup page, 7 becomes yy followed by 007, so 25007 when yy is 25, and
            // longer numbers are kept.
            if (vTmwinno.ToString().Length < 4)
            {

                DateTime vNow = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
                vOrderno = vNow.ToString("yy") + vTmwinno.ToString("000");
            }
            else
            {
                vOrderno = vTmwinno.ToString();
            }

            Ttmwinno.Text = int.Parse(vOrderno).ToString();


            string strTmNo1 = "0";
            string strTmNo2 = "0";
            string strTmNo3 = "0";

            // A blank digit box is stored as "0".
            if (TextBox1.Text != "")
            {
                strTmNo1=TextBox1.Text;
            }
            if (TextBox2.Text != "")
            {
                strTmNo2=TextBox2.Text;
            }
            if (TextBox3.Text != "")
            {
                strTmNo3=TextBox3.Text;
            }

            string stSql = "";
            if (!string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                switch (Request.QueryString["gt"].ToLower())
                {
                    case "d3":
                        stSql = "Insert into D3NoKJ  (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc,    ManageId,ManageName, ManageDate, CONO ) VALUES " +
                              "(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                        break;
                    case "p3":
                        stSql = "Insert into P3NoKJ  (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc,    ManageId,ManageName, ManageDate, CONO ) VALUES " +
                              "(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                        break;
                    default:
                        return;
                }
            }
            else
            {
                return;
            }
            myConnection.Open();   //打开数据库由于连接共享池的原因要手动关闭
            OleDbCommand myCommand = new OleDbCommand(stSql, myConnection);
            // Values follow the column order; TmDate takes the draw date text as typed, and
            // ManageDate takes the formatted time-zone clock.
            myCommand.Parameters.AddWithValue("?", Ttmwinno.Text);
            myCommand.Parameters.AddWithValue("?", Ttmwindate.Text);
            myCommand.Parameters.AddWithValue("?", TtmwinName.Text);
            myCommand.Parameters.AddWithValue("?", strTmNo1);
            myCommand.Parameters.AddWithValue("?", strTmNo2);
            myCommand.Parameters.AddWithValue("?", strTmNo3);
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["AdminId"]));
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["AdminName"]));
            myCommand.Parameters.AddWithValue("?", ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
            myCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
            // Unlike the setup page, the row count is not checked, so the success alert follows
            // any insert that does not throw.
            myCommand.ExecuteNonQuery();
            myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('写入完成！')</script>");
        }
        catch (OleDbException eS)
        {
            myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('提示信息！ " + eS.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception eX)
        {

            // Errors before Open leave the connection closed, and closing it again has no effect.
            if (myConnection != null) myConnection.Close();     //关闭数据库
            Response.Write("<script>alert('错误信息！ " + eX.Message.Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
}

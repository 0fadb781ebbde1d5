/*
 * Checks the posted id and password against AdminUser over a connection opened for this click. On
 * a miss it shows an error and stops; on a match it copies the row's eight columns into Session as
 * strings. It then passes the same open connection to SystemItemClass.LoginCheck, which does not
 * open one itself, so the connection is closed only afterwards, before the redirect.
 */
using System;
using System.Data.OleDb;
using System.Web.UI.WebControls;

/// <summary>
/// The login page (the ManageLogoutUrl setting). A matching id and password fill the session with
/// the administrator's values and the company's current periods, then go to the menu.
/// </summary>
public partial class _Default : System.Web.UI.Page
{
    protected TextBox TxtAdminId;
    protected TextBox TxtPassword;
    protected Button ButLogin;
    protected Label LabMsg;

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        myConnection.Open();
        OleDbCommand myCommand = new OleDbCommand("SELECT AdminId, AdminName, AdminLevel, AdminHelper, CoNo, EditChip, ChipList, class_id FROM AdminUser WHERE AdminId = ? and AdminPassword = ?", myConnection);
        // The id is trimmed but the password is matched exactly as typed.
        myCommand.Parameters.AddWithValue("?", TxtAdminId.Text.Trim());
        myCommand.Parameters.AddWithValue("?", TxtPassword.Text);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        if (!myReader.Read())
        {
            myReader.Close();
            myConnection.Close();
            LabMsg.Text = "帐号或密码错误！";
            return;
        }
        foreach (string vKey in new string[] { "AdminId", "AdminName", "AdminLevel", "AdminHelper", "CoNo", "EditChip", "ChipList", "class_id" })
        {
            Session[vKey] = myReader[vKey].ToString();
        }
        myReader.Close();
        SystemItemClass Itemclass = new SystemItemClass();
        // Passing "d3" makes Session["tmwinno"] the D3 period.
        Itemclass.LoginCheck(this.Page, Session["CoNo"].ToString(), "d3", myConnection);
        myConnection.Close();
        Response.Redirect("~/adminZ/Menu.aspx");
    }
}

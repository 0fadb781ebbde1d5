using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// The administrator's login checks shared by the admin pages.
/// </summary>
public class SystemItemClass
{
    public SystemItemClass()
    {
    }

    public SystemItemClass(string timeZone)
    {
    }

    public string SqlConn { get; set; }

    /// <summary>
    /// True when the session holds an administrator who is still in the AdminUser table of the
    /// session's company. Otherwise the browser is sent to vLogoutUrl and the request ends.
    /// </summary>
    public bool Manage_Login_Verification(Page vPage, string vLogoutUrl)
    {
        if (vPage.Session["AdminId"] != null)
        {
            OleDbConnection vConnection = new OleDbConnection(SqlConn);
            vConnection.Open();
            OleDbCommand vCommand = new OleDbCommand("SELECT count(*) FROM AdminUser WHERE AdminId = ? and CoNo = ?", vConnection);
            vCommand.Parameters.AddWithValue("?", vPage.Session["AdminId"].ToString());
            vCommand.Parameters.AddWithValue("?", Convert.ToString(vPage.Session["CoNo"]));
            long vCount = Convert.ToInt64(vCommand.ExecuteScalar());
            vConnection.Close();
            if (vCount > 0)
            {
                return true;
            }
        }
        vPage.Response.Redirect(vLogoutUrl, true);
        return false;
    }

    /// <summary>
    /// Reads the company's current periods from D3NoWin and P3NoWin over the open connection into
    /// Session["d3winno"] and Session["p3winno"], and the one of vGameType into Session["tmwinno"].
    /// </summary>
    public void LoginCheck(Page vPage, string vCoNo, string vGameType, OleDbConnection vConnection)
    {
        foreach (string vGame in new string[] { "d3", "p3" })
        {
            OleDbCommand vCommand = new OleDbCommand("SELECT tmwinno FROM " + vGame + "NoWin WHERE CoNo = ?", vConnection);
            vCommand.Parameters.AddWithValue("?", vCoNo);
            vPage.Session[vGame + "winno"] = Convert.ToString(vCommand.ExecuteScalar());
        }
        vPage.Session["tmwinno"] = vPage.Session[vGameType.ToLower() + "winno"];
    }
}

using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// Runs SQL text over a connection the caller opened. Errors go on to the caller's catch blocks.
/// </summary>
public class ClsDataManage
{
    private OleDbConnection mConnection;

    public ClsDataManage(string timeZone)
    {
    }

    public OleDbConnection SetMyConnection
    {
        set { mConnection = value; }
    }

    /// <summary>
    /// Fills the table vTable of vDataSet with the rows of vSql.
    /// </summary>
    public void GetDataSet(Page vPage, ref DataSet vDataSet, string vSql, string vTable)
    {
        OleDbDataAdapter vAdapter = new OleDbDataAdapter(vSql, mConnection);
        vAdapter.Fill(vDataSet, vTable);
    }

    /// <summary>
    /// Runs vSql and returns the number of rows it changed.
    /// </summary>
    public int ExecuteDataUpdate(Page vPage, string vSql)
    {
        OleDbCommand vCommand = new OleDbCommand(vSql, mConnection);
        return vCommand.ExecuteNonQuery();
    }
}

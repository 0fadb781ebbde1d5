using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

/// <summary>
/// Pays out the period TmWinNo of the company CoNo for the game GameType ("d3" or "p3").
/// </summary>
public class ClsTmWinMoneyCompute
{
    private OleDbConnection mConnection;

    public string TmWinNo { get; set; }
    public string CoNo { get; set; }
    public string AdminId { get; set; }
    public string GameType { get; set; }
    public OleDbConnection SetMyConnection
    {
        set { mConnection = value; }
    }

    /// <summary>
    /// False, changing nothing, unless the game's draw row is drawn (WinState 1) for the period.
    /// Else, in one transaction, every open bet of the company and period gets tmwinje = tmje x
    /// TmTypePl when it wins and 0 when it loses, and manageover 1; the draw row gets WinState 2.
    /// A bet wins when its tmnoValue equals the draw value its TmClassId names: 1 the three digits
    /// in order, 2 to 4 one digit, 5 the sum, 6 to 8 the A/B/C odd/even marks.
    /// </summary>
    public bool WinMoney_Compute()
    {
        string vTable = GameType.ToLower() == "p3" ? "P3" : "D3";
        OleDbTransaction vTrans = mConnection.BeginTransaction(IsolationLevel.Serializable);
        try
        {
            OleDbCommand vCommand = new OleDbCommand("SELECT TmZma, TmZmb, TmZmc, TmZmSum, TmZmAXa, TmZmBXa, TmZmCXa FROM " + vTable + "NoWin WHERE CoNo = ? and tmwinno = ? and WinState = 1", mConnection);
            vCommand.Transaction = vTrans;
            vCommand.Parameters.AddWithValue("?", CoNo);
            vCommand.Parameters.AddWithValue("?", TmWinNo);
            OleDbDataReader vReader = vCommand.ExecuteReader();
            string[] vDrawValue = null;
            if (vReader.Read())
            {
                vDrawValue = new string[9];
                vDrawValue[1] = vReader["TmZma"].ToString() + vReader["TmZmb"] + vReader["TmZmc"];
                vDrawValue[2] = vReader["TmZma"].ToString();
                vDrawValue[3] = vReader["TmZmb"].ToString();
                vDrawValue[4] = vReader["TmZmc"].ToString();
                vDrawValue[5] = vReader["TmZmSum"].ToString();
                vDrawValue[6] = vReader["TmZmAXa"].ToString();
                vDrawValue[7] = vReader["TmZmBXa"].ToString();
                vDrawValue[8] = vReader["TmZmCXa"].ToString();
            }
            vReader.Close();
            if (vDrawValue == null)
            {
                vTrans.Rollback();
                return false;
            }

            vCommand = new OleDbCommand("SELECT sysid, TmClassId, tmnoValue FROM " + vTable + "Win WHERE CoNo = ? and tmDateNo = ? and ManageDelete = 0 and manageover = 0", mConnection);
            vCommand.Transaction = vTrans;
            vCommand.Parameters.AddWithValue("?", CoNo);
            vCommand.Parameters.AddWithValue("?", TmWinNo);
            vReader = vCommand.ExecuteReader();
            Dictionary<string, bool> vBets = new Dictionary<string, bool>();
            while (vReader.Read())
            {
                int vClassId;
                int.TryParse(vReader["TmClassId"].ToString(), out vClassId);
                vBets[vReader["sysid"].ToString()] = vClassId >= 1 && vClassId <= 8 && vReader["tmnoValue"].ToString() == vDrawValue[vClassId];
            }
            vReader.Close();

            foreach (KeyValuePair<string, bool> vBet in vBets)
            {
                vCommand = new OleDbCommand("UPDATE " + vTable + "Win SET tmwinje = iif(? = 1, tmje * TmTypePl, 0), manageover = 1 WHERE sysid = ?", mConnection);
                vCommand.Transaction = vTrans;
                vCommand.Parameters.AddWithValue("?", vBet.Value ? 1 : 0);
                vCommand.Parameters.AddWithValue("?", vBet.Key);
                vCommand.ExecuteNonQuery();
            }

            vCommand = new OleDbCommand("UPDATE " + vTable + "NoWin SET WinState = 2, Manageid = ?, ManageDate = Now() WHERE CoNo = ?", mConnection);
            vCommand.Transaction = vTrans;
            vCommand.Parameters.AddWithValue("?", AdminId);
            vCommand.Parameters.AddWithValue("?", CoNo);
            vCommand.ExecuteNonQuery();
            vTrans.Commit();
            return true;
        }
        catch
        {
            vTrans.Rollback();
            throw;
        }
    }
}

using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Lottery.Tests;

/// <summary>
/// Copies web/ (built beforehand) to a temporary folder without its database, starts it there with
/// start.sh on free loopback ports (start.sh makes a fresh database from the schema) and stops it
/// at the end.
/// </summary>
public sealed class SiteFixture : IDisposable
{
    private readonly Process mSite;
    private readonly string mTriggers;
    private readonly string mDropTriggers;
    public string Root { get; }
    public string BaseUrl { get; }

    public SiteFixture()
    {
        string vRepo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(vRepo, "Lottery.csproj"))) vRepo = Path.GetDirectoryName(vRepo);
        Root = Path.Combine(Path.GetTempPath(), "lottery-" + Guid.NewGuid().ToString("N"));
        foreach (string vFile in Directory.GetFiles(Path.Combine(vRepo, "web"), "*", SearchOption.AllDirectories))
        {
            if (vFile.EndsWith(".db")) continue;
            string vTarget = Path.Combine(Root, Path.GetRelativePath(Path.Combine(vRepo, "web"), vFile));
            Directory.CreateDirectory(Path.GetDirectoryName(vTarget));
            File.Copy(vFile, vTarget);
        }
        string vSchema = File.ReadAllText(Path.Combine(Root, "App_Data", "schema.sql"));
        mTriggers = vSchema.Substring(vSchema.IndexOf("CREATE TRIGGER"));
        mDropTriggers = string.Concat(Regex.Matches(mTriggers, @"CREATE TRIGGER (\w+)").Select(m => $"DROP TRIGGER {m.Groups[1].Value};"));
        int vPort = FreePort();
        BaseUrl = "http://127.0.0.1:" + vPort;
        ProcessStartInfo vStart = new("bash", new[] { Path.Combine(vRepo, "start.sh"), Root }) { RedirectStandardOutput = true, RedirectStandardError = true };
        vStart.Environment["PORT"] = vPort.ToString();
        vStart.Environment["FCGIPORT"] = FreePort().ToString();
        mSite = Process.Start(vStart);
        using HttpClient vHttp = new();
        for (int i = 0; ; i++)
        {
            try
            {
                if (vHttp.GetAsync(BaseUrl + "/").Result.StatusCode == HttpStatusCode.OK) break;
            }
            catch (AggregateException) when (i < 120) { }
            Thread.Sleep(500);
        }
    }

    private static int FreePort()
    {
        TcpListener vListener = new(IPAddress.Loopback, 0);
        vListener.Start();
        int vPort = ((IPEndPoint)vListener.LocalEndpoint).Port;
        vListener.Stop();
        return vPort;
    }

    /// <summary>
    /// Runs SQL on the site's database with the sqlite3 CLI and returns what it prints. The CLI has no
    /// IsDate(), so the schema's date triggers are dropped for the SQL and made again, in one transaction.
    /// </summary>
    public string Sql(string sql)
    {
        ProcessStartInfo vStart = new("sqlite3", new[] { Path.Combine(Root, "App_Data", "lottery.db") }) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process vSqlite = Process.Start(vStart);
        vSqlite.StandardInput.Write($".timeout 5000\nBEGIN IMMEDIATE;{mDropTriggers}\n{sql};\n{mTriggers}COMMIT;");
        vSqlite.StandardInput.Close();
        string vOut = vSqlite.StandardOutput.ReadToEnd().Trim();
        vSqlite.WaitForExit();
        return vOut;
    }

    public Browser Browser() => new(BaseUrl);

    public void Dispose()
    {
        Process.Start("kill", new[] { "-TERM", mSite.Id.ToString() }).WaitForExit();
        if (!mSite.WaitForExit(10000)) mSite.Kill(true);
        Directory.Delete(Root, true);
    }
}

[CollectionDefinition("site")]
public sealed class SiteCollection : ICollectionFixture<SiteFixture> { }

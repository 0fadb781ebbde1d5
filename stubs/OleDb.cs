// Replacement for System.Data.OleDb: Mono's OleDb is not implemented and no Access/Jet engine runs
// here, so these classes hand the work to SQLite through Mono.Data.Sqlite. Only the members the
// pages call are present. Parameters bind by position and their names are ignored, as in OleDb.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbException : System.Runtime.InteropServices.ExternalException
    {
        internal OleDbException(Exception inner) : base(inner.Message, inner) { }

        internal static T Run<T>(Func<T> work)
        {
            try { return work(); }
            catch (SqliteException e) { throw new OleDbException(e); }
        }
    }

    /// <summary>Access's Now(), the server's local date and time.</summary>
    [SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
    public sealed class OleDbNowFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>Access's IsDate(): whether the value reads back as a date the way the pages read dates (DateTime.TryParse); false for NULL and ''.</summary>
    [SqliteFunction(Name = "IsDate", Arguments = 1, FuncType = FunctionType.Scalar)]
    public sealed class OleDbIsDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime vDate;
            return DateTime.TryParse(Convert.ToString(args[0]), out vDate) ? 1 : 0;
        }
    }

    public sealed class OleDbConnection
    {
        internal readonly SqliteConnection Inner;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(OleDbNowFunction));
            SqliteFunction.RegisterFunction(typeof(OleDbIsDateFunction));
        }

        public OleDbConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            OleDbException.Run(() => { Inner.Open(); return 0; });
        }

        public void Close()
        {
            Inner.Close();
        }

        /// <summary>SQLite knows only Serializable and ReadCommitted; any other level runs as ReadCommitted.</summary>
        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            IsolationLevel vLevel = isolationLevel == IsolationLevel.Serializable ? isolationLevel : IsolationLevel.ReadCommitted;
            return new OleDbTransaction(OleDbException.Run(() => Inner.BeginTransaction(vLevel)));
        }
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            OleDbException.Run(() => { Inner.Commit(); return 0; });
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class OleDbParameterCollection
    {
        private readonly SqliteParameterCollection mInner;

        internal OleDbParameterCollection(SqliteParameterCollection inner)
        {
            mInner = inner;
        }

        /// <summary>The name is ignored: the value binds to the next "?" in the text.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            mInner.Add(new SqliteParameter { Value = value });
        }
    }

    public sealed class OleDbCommand
    {
        internal readonly SqliteCommand Inner;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Inner = new SqliteCommand(Whitespace(cmdText), connection.Inner);
            Parameters = new OleDbParameterCollection(Inner.Parameters);
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbTransaction Transaction
        {
            set { Inner.Transaction = value == null ? null : value.Inner; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(OleDbException.Run(() => Inner.ExecuteReader()));
        }

        public int ExecuteNonQuery()
        {
            return OleDbException.Run(() => Inner.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return OleDbException.Run(() => Inner.ExecuteScalar());
        }

        /// <summary>The original engine took the ideographic space U+3000 as whitespace; SQLite does not, so outside quoted text it becomes a space.</summary>
        private static string Whitespace(string cmdText)
        {
            char[] vText = cmdText.ToCharArray();
            bool vQuoted = false;
            for (int i = 0; i < vText.Length; i++)
            {
                if (vText[i] == '\'') vQuoted = !vQuoted;
                else if (vText[i] == '\u3000' && !vQuoted) vText[i] = ' ';
            }
            return new string(vText);
        }
    }

    public sealed class OleDbDataReader
    {
        private readonly SqliteDataReader mInner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            mInner = inner;
        }

        public object this[string name]
        {
            get { return mInner[name]; }
        }

        public bool Read()
        {
            return OleDbException.Run(() => mInner.Read());
        }

        public void Close()
        {
            mInner.Close();
        }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return OleDbException.Run(() => new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet, srcTable));
        }
    }
}

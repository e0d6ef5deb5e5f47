// Stand-in for Borland's BdpConnection (Borland Data Provider, served by no registry): called members only.
// It opens a MySqlConnector connection to MariaDB with the connection string's database, username and
// password; hostname= is replaced by the setting BDP_HOSTNAME where that is set.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Borland.Data.Provider
{
    public class BdpConnection : DbConnection
    {
        private string FConnectionString = "";
        internal MySqlConnection Inner;

        public BdpConnection()
        {
        }

        public BdpConnection(string AConnectionString)
        {
            ConnectionString = AConnectionString;
        }

        public string ConnectionOptions { get; set; }

        public override string ConnectionString
        {
            get { return FConnectionString; }
            set { FConnectionString = value ?? ""; }
        }

        // The BDP connection string (key=value;...) as MySqlConnector's.
        internal string MySqlConnectionString()
        {
            MySqlConnectionStringBuilder vBuilder = new MySqlConnectionStringBuilder();
            foreach (string vPair in FConnectionString.Split(';'))
            {
                int vEquals = vPair.IndexOf('=');
                if (vEquals < 0)
                    continue;
                string vValue = vPair.Substring(vEquals + 1);
                switch (vPair.Substring(0, vEquals).Trim().ToLowerInvariant())
                {
                    case "database": vBuilder.Database = vValue; break;
                    case "hostname": vBuilder.Server = vValue; break;
                    case "username": vBuilder.UserID = vValue; break;
                    case "password": vBuilder.Password = vValue; break;
                }
            }
            string vHost = Environment.GetEnvironmentVariable("BDP_HOSTNAME");
            if (!string.IsNullOrEmpty(vHost))
                vBuilder.Server = vHost;
            return vBuilder.ConnectionString;
        }

        public override void Open()
        {
            if (Inner == null)
                Inner = new MySqlConnection(MySqlConnectionString());
            Inner.Open();
        }

        public override void Close()
        {
            if (Inner != null)
                Inner.Close();
        }

        public override ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public override string Database
        {
            get { return Inner == null ? new MySqlConnectionStringBuilder(MySqlConnectionString()).Database : Inner.Database; }
        }

        public override string DataSource
        {
            get { return new MySqlConnectionStringBuilder(MySqlConnectionString()).Server; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override void ChangeDatabase(string ADatabaseName)
        {
            Inner.ChangeDatabase(ADatabaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel AIsolationLevel)
        {
            return new BdpTransaction(this, Inner.BeginTransaction(AIsolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            BdpCommand vCommand = new BdpCommand();
            vCommand.Connection = this;
            return vCommand;
        }

        protected override void Dispose(bool ADisposing)
        {
            if (ADisposing && Inner != null)
                Inner.Dispose();
            base.Dispose(ADisposing);
        }
    }

    public class BdpTransaction : DbTransaction
    {
        private readonly BdpConnection FConnection;
        internal readonly MySqlTransaction Inner;

        internal BdpTransaction(BdpConnection AConnection, MySqlTransaction AInner)
        {
            FConnection = AConnection;
            Inner = AInner;
        }

        protected override DbConnection DbConnection
        {
            get { return FConnection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }
}

// Stand-in for Borland's BdpCommand: each command is handed on to MySqlConnector, its BdpParameters bound
// in order to the text's positional ? marks, and SQL Server's dbo. prefix dropped from the text.
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Borland.Data.Common;
using MySqlConnector;

namespace Borland.Data.Provider
{
    public class BdpCommand : DbCommand
    {
        private readonly BdpParameterCollection FParameters = new BdpParameterCollection();

        public BdpCommand()
        {
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public BdpCommand(string ACommandText, BdpConnection AConnection) : this()
        {
            CommandText = ACommandText;
            Connection = AConnection;
        }

        public string CommandOptions { get; set; }
        public string SchemaName { get; set; }
        public short ParameterCount { get; set; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new BdpConnection Connection { get; set; }
        public new BdpTransaction Transaction { get; set; }

        public new BdpParameterCollection Parameters
        {
            get { return FParameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (BdpConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (BdpTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return FParameters; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new BdpParameter();
        }

        // The MySqlConnector command that carries this one to MariaDB.
        private MySqlCommand ToMySql()
        {
            MySqlCommand vCommand = new MySqlCommand(Regex.Replace(CommandText ?? "", @"\bdbo\.", "", RegexOptions.IgnoreCase), Connection.Inner);
            vCommand.Transaction = Transaction == null ? null : Transaction.Inner;
            vCommand.CommandType = CommandType;
            foreach (BdpParameter vParameter in FParameters)
            {
                vCommand.Parameters.Add(new MySqlParameter { Value = vParameter.Value, Direction = vParameter.Direction });
            }
            return vCommand;
        }

        public override int ExecuteNonQuery()
        {
            using (MySqlCommand vCommand = ToMySql())
                return vCommand.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (MySqlCommand vCommand = ToMySql())
                return vCommand.ExecuteScalar();
        }

        public new BdpDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new BdpDataReader ExecuteReader(CommandBehavior ABehavior)
        {
            return new BdpDataReader(ToMySql().ExecuteReader(ABehavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior ABehavior)
        {
            return ExecuteReader(ABehavior);
        }

        public override void Prepare()
        {
        }

        public override void Cancel()
        {
        }
    }
}

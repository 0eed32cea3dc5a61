// Stand-in for Oracle.DataAccess.Client (Oracle Data Provider for .NET, unmanaged client), used by Oracle.cs.
// No Oracle client exists here: OracleConnection.Open refuses with an exception, so Oracle.Connect fails
// cleanly; the other types exist for the compiler and are never reached at run time.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType { Object, Int16, Int32, Int64, Varchar2, NVarchar2 }

    internal static class OracleClient
    {
        internal static Exception Refuse() { return new NotSupportedException("The Oracle client (Oracle.DataAccess) is not installed on this system."); }
    }

    public class OracleConnection : DbConnection
    {
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }
        public override string ConnectionString { get; set; }
        public override string Database => string.Empty;
        public override string DataSource => string.Empty;
        public override string ServerVersion => string.Empty;
        public override ConnectionState State => ConnectionState.Closed;
        public override void Open() { throw OracleClient.Refuse(); }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { throw OracleClient.Refuse(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw OracleClient.Refuse(); }
        protected override DbCommand CreateDbCommand() { throw OracleClient.Refuse(); }
    }

    public class OracleTransaction : DbTransaction
    {
        protected override DbConnection DbConnection => throw OracleClient.Refuse();
        public override IsolationLevel IsolationLevel => throw OracleClient.Refuse();
        public override void Commit() { throw OracleClient.Refuse(); }
        public override void Rollback() { throw OracleClient.Refuse(); }
    }

    public class OracleCommand : DbCommand
    {
        public OracleCommand(string cmdText, OracleConnection connection) { }
        public int ArrayBindCount { get; set; }
        public bool BindByName { get; set; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => throw OracleClient.Refuse();
        public override void Cancel() { }
        public override void Prepare() { }
        public override int ExecuteNonQuery() { throw OracleClient.Refuse(); }
        public override object ExecuteScalar() { throw OracleClient.Refuse(); }
        protected override DbParameter CreateDbParameter() { throw OracleClient.Refuse(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw OracleClient.Refuse(); }
    }

    public class OracleParameter : DbParameter
    {
        public OracleParameter(string parameterName, OracleDbType type) { ParameterName = parameterName; OracleDbType = type; }
        public OracleDbType OracleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { }
    }

    public class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(string selectCommandText, OracleConnection connection) { throw OracleClient.Refuse(); }
    }

    public class OracleGlobalization
    {
        public string DateFormat;
        public static OracleGlobalization GetClientInfo() { throw OracleClient.Refuse(); }
        public static void SetThreadInfo(OracleGlobalization info) { throw OracleClient.Refuse(); }
    }
}

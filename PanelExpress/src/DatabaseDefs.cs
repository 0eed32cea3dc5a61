namespace PanelExpress
{
    /// <summary>
    /// Table types the kernel passes to CreateTable (the TBL_* numbers of Database) and the
    /// negative results of the database operations.
    /// </summary>
    public enum DBOption
    {
        Alarm = 0,
        OpLogging = 1,
        Datalogger = 2,
        Recipe = 3,
        DBOperationUserCanceled = -3,
        DBOperationFail = -5,
        DBNoData = -8,
        DBInvalidDataLength = -9,
        DBReadError = -10,
        DBInvalidRequest = -11
    }

    /// <summary>
    /// DBLoginInfo.dbType values, the same numbers as DBType.
    /// </summary>
    public static class DatabaseType
    {
        public const int access = (int)DBType.Access;
        public const int mySql = (int)DBType.MySQL;
        public const int oracle = (int)DBType.Oracle;
    }

    /// <summary>
    /// Database.DB_Command entries the Oracle rename runs on the old name: its trigger and its sequence.
    /// </summary>
    public enum CMD
    {
        BIND_ON_UPDATE = Database.DB_DROP_TRIGGER,
        BIND_PRIMARY_KEY = Database.DB_DROP_SEQUENCE
    }

    public enum CONFLICT
    {
        OTHER_FAILED = -4
    }

    public static class Cons
    {
        /// <summary>
        /// Columns of the DataTable WriteRecord hands to BatchInsert: one "Values" column.
        /// </summary>
        public enum ColumnFMT
        {
            RcdBytes = 0
        }
    }
}

/*
 * Eight integer codes numbered 1 to 8. The same numbers carry other names in CmdType and
 * DataSetCmdType; for example, Insert is 5 here but 1 in CmdType.
 */
namespace OBSystem2014.Core.Entity
{
    /// <summary>Named commands that callers put in a model's CmdType.</summary>
    public class EnumCmdType
    {
        public const int ExistsExceptNum = 1;
        public const int ExistsExceptName = 2;
        public const int ExistsKindID = 3;
        public const int MaxStoreKindID = 4;
        public const int Insert = 5;
        public const int QuerySourceTSATableList = 6;
        public const int CreateTempTable = 7;
        public const int DeleteTsaBook = 8;
    }
}

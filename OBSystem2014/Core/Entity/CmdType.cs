namespace OBSystem2014.Core.Entity
{
    /// <summary>Named commands that callers put in a model's CmdType.</summary>
    public static class CmdType
    {
        public const int Insert = 1;
        public const int Select = 2;
        public const int ReloadImage = 3;
        public const int SelectRep = 4;
        public const int SelectRepBySrc = 5;
        public const int SelectRepByBook = 6;
    }
}

namespace OBSystem2014.Core.Enum
{
    /// <summary>Commands shared by several DAL classes, assigned to CmdType; apart from the numbered commands 1-15.</summary>
    public static class MD_CmdType
    {
        /// <summary>Sets the kind of a book's image.</summary>
        public const int CMD_BookImageKind = 101;
    }
}

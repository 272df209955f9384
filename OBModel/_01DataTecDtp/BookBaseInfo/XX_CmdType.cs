namespace OBModel._01DataTecDtp.BookBaseInfo
{
    /// <summary>
    /// The named commands of the book-base-info DALs. Their values lie apart from the plain numbers
    /// (7, 16, 18-22) that the same DALs take as commands.
    /// </summary>
    public enum XX_CmdType
    {
        INIT = 101,
        QUERY = 102,
        QUERYONE = 103,
        QUERYALL = 104,
        OTHERS = 105,
        INSERT = 106,
        CHECKREF = 107,
        QUERYBYSUPMARKID = 108,
        UPDATETEST = 109
    }
}

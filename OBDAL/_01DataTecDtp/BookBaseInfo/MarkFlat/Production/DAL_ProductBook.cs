using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    /// <summary>
    /// Declares no members, so every MD_ProductBook call runs DAL_OB's inherited code.
    /// </summary>
    public class DAL_ProductBook : DAL_OB<MD_ProductBook>
    {
    }
}

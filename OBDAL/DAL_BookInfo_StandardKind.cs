using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_BookInfo_StandardKind : DAL_OB<MD_BookInfo_StandardKind>
    {
        /// <summary>The data set named tn (see DAL_OtherDataTable).</summary>
        public static DataTable GetOtherDataTable(string tn, string[] parms)
        {
            return DAL_OtherDataTable.Get(tn, parms);
        }
    }
}

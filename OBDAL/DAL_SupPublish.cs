using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_SupPublish : DAL_OB<MD_SupPublish>
    {
        /// <summary>The data set named tn (see DAL_OtherDataTable).</summary>
        public static DataTable GetOtherDataTable(string tn, string[] parms)
        {
            return DAL_OtherDataTable.Get(tn, parms);
        }
    }
}

/*
 * Standard-kind business logic that adds one method fetching a table through a static call on
 * DAL_BookInfo_StandardKind.
 */
using System.Linq.Expressions;
using System.Data;


using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BookInfo_StandardKind 的摘要说明。
    /// </summary>
    public class BLL_BookInfo_StandardKind : BLL_OB<MD_BookInfo_StandardKind, DAL_BookInfo_StandardKind>
    {
        public System.Data.DataTable GetOtherDataTable(string tn,string[] parms)
        {
            // The static DAL call uses neither MD nor any instance state, and tn and parms are
            // passed through unchanged.
            return DAL_BookInfo_StandardKind.GetOtherDataTable(tn,parms);
        }
    }
}

/*
 * Business-logic class for country records that adds nothing of its own, so all of its behaviour
 * comes from BLL_OB.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_Country 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_Country : BLL_OB<MD_BaseInfo_Country, DAL_BaseInfo_Country>
    {
        public BLL_BaseInfo_Country()
        {

        }
    }
}

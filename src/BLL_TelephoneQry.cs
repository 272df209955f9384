using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 经销商电话号码维护
    /// </summary>
    public class BLL_TelephoneQry : BLL_OB<MD_TelephoneQry, DAL_TelephoneQry>
    {
    }
}

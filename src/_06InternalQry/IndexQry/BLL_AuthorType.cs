using OBDAL._06InternalQry.IndexQry.AuthorIndex;
using OBModel._06InternalQry.IndexQry;

namespace PELTEZO._06InternalQry.IndexQry
{
    /// <summary>
    /// BLL_AuthorType BLL层
    /// 2014/8/30 9:45:44
    /// </summary>
    public class BLL_AuthorType : BLL_OB<MD_AuthorType, DAL_AuthorType>
    {

    }
}

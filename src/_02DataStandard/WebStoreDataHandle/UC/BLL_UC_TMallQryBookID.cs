/*
 * Declares three business classes over BLL_OB, each pairing a query model with its data class and
 * adding no members of its own.
 */
using OBModel._02DataStandard.WebStoreDataHandle.UC;
using OBDAL._02DataStandard.WebStoreDataHandle.UC;
using OBDAL;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.UC
{
    public class BLL_UC_TMallQryBookID : BLL_OB<MD_UC_TMallQryBookID, DAL_UC_TMallQryBookID>
    {
    }

    public class BLL_UC_TMallQrySameGoods : BLL_OB<MD_UC_TMallQrySameGoods, DAL_UC_TMallQrySameGoods>
    {

    }

    public class BLL_UC_TMallQryBookInfo : BLL_OB<MD_UC_TMallQryBookInfo, DAL_UC_TMallQryBookInfo>
    {

    }
}

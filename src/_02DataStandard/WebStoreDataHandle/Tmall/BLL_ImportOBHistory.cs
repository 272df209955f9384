/*
 * Pairs the import-history model with its data class over BLL_OB and adds no members.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_ImportOBHistory : BLL_OB<MD_ImportOBHistory, DAL_ImportOBHistory>
    {

    }
}

/*
 * Declares the goods-judgment business class on BLL_OB with its model and data class, nothing
 * more.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_GoodsJudgment : BLL_OB<MD_GoodsJudgment, DAL_GoodsJudgment>
    {
    }
}

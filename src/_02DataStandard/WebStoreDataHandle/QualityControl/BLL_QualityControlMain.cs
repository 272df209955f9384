/*
 * Declares the quality-control main business class over BLL_OB with its model and data class,
 * adding no members.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;
using OBDAL._02DataStandard.WebStoreDataHandle.QualityControl;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class BLL_QualityControlMain : BLL_OB<MD_QualityControlMain, DAL_QualityControlMain>
    {
    }
}

/*
 * Adds nothing to DAL_OB, so its default queries run on table OnSaleIndexGeneral.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OnSaleIndexGeneral : DAL_OB<MD_OnSaleIndexGeneral>
    {
    }
}

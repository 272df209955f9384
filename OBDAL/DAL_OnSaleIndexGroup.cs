/*
 * Adds nothing to DAL_OB, so its default queries run on table OnSaleIndexGroup.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OnSaleIndexGroup : DAL_OB<MD_OnSaleIndexGroup>
    {
    }
}

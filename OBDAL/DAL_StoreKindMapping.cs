/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreKindMapping.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreKindMapping : DAL_OB<MD_StoreKindMapping>
    {
    }
}

/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreKind.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreKind : DAL_OB<MD_StoreKind>
    {
    }
}

/*
 * Adds nothing to DAL_OB, so its default queries run on table StorePublishMapping.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StorePublishMapping : DAL_OB<MD_StorePublishMapping>
    {
    }
}

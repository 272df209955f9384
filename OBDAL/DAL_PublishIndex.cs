/*
 * Adds nothing to DAL_OB, so its default queries run on table PublishIndex.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_PublishIndex : DAL_OB<MD_PublishIndex>
    {
    }
}

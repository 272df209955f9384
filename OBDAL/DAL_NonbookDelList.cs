/*
 * Adds nothing to DAL_OB, so its default queries run on table NonbookDelList.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_NonbookDelList : DAL_OB<MD_NonbookDelList>
    {
    }
}

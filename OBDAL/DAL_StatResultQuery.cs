/*
 * Adds nothing to DAL_OB, so its default queries run on table StatResultQuery.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StatResultQuery : DAL_OB<MD_StatResultQuery>
    {
    }
}

/*
 * Adds no overrides, so MD_DeletedBookQuery uses DAL_OB's behaviour as it stands.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DeletedBookQuery : DAL_OB<MD_DeletedBookQuery>
    {
    }
}

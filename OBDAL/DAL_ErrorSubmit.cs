/*
 * Ties MD_ErrorSubmit to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_ErrorSubmit : DAL_OB<MD_ErrorSubmit>
    {
    }
}

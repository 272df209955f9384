/*
 * Ties MD_IndexPubKind to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_IndexPubKind : DAL_OB<MD_IndexPubKind>
    {
    }
}

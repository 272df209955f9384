/*
 * Ties MD_GroupRelationship to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_GroupRelationship : DAL_OB<MD_GroupRelationship>
    {
    }
}

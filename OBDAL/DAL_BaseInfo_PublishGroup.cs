/*
 * Answers existence checks for publisher groups by command type: whether a group ID is taken,
 * whether a group name is taken, or whether any publisher still belongs to the group.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PublishGroup : DAL_OB<MD_BaseInfo_PublishGroup>
    {
        public override object Scalar(MD_BaseInfo_PublishGroup md)
        {
            switch (md.CmdType)
            {
                case 1: // the group of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishGroup WHERE publishGroupID = @publishGroupID", md);
                case 2: // the group of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishGroup WHERE publishGroupName = @publishGroupName", md);
                case 3: // a publisher in the group
                    // This query reads BaseInfo_Publish rather than the group table, so it finds a
                    // row only while the group has publishers.
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Publish WHERE publishGroupID = @publishGroupID", md);
            }
            // Any other command goes to the base class's Scalar.
            return base.Scalar(md);
        }
    }
}

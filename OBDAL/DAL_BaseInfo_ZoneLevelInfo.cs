using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_ZoneLevelInfo : DAL_OB<MD_BaseInfo_ZoneLevelInfo>
    {
        public override object Scalar(MD_BaseInfo_ZoneLevelInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the zone of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_ZoneLevelInfo WHERE zonelevelID = @zonelevelID", md);
                case 2: // the zone of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_ZoneLevelInfo WHERE zonelevel = @zonelevel", md);
                case 3: // a member place in the zone
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishMain WHERE zonelevelID = @zonelevelID", md);
            }
            return base.Scalar(md);
        }
    }
}

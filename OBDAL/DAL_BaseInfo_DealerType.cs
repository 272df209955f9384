using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_DealerType : DAL_OB<MD_BaseInfo_DealerType>
    {
        public override object Scalar(MD_BaseInfo_DealerType md)
        {
            switch (md.CmdType)
            {
                case 1: // the dealer type of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_DealerType WHERE dealerType = @dealerType", md);
                case 2: // the dealer type of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_DealerType WHERE dealerTypeName = @dealerTypeName", md);
                case 3: // a dealer of the type
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Dealer WHERE dealerType = @dealerType", md);
            }
            return base.Scalar(md);
        }
    }
}

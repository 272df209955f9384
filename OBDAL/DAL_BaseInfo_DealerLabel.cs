using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_DealerLabel : DAL_OB<MD_BaseInfo_DealerLabel>
    {
        public override object Scalar(MD_BaseInfo_DealerLabel md)
        {
            switch (md.CmdType)
            {
                case 1: // the payment method of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_DealerLabel WHERE dealerLabel = @dealerLabel", md);
                case 2: // the payment method of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_DealerLabel WHERE dealerLabelName = @dealerLabelName", md);
                case 3: // a dealer paying by it
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Dealer WHERE dealerLabel = @dealerLabel", md);
            }
            return base.Scalar(md);
        }
    }
}

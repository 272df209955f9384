/*
 * Existence checks for new dealers: command 1 looks up DealerID, command 2 DealerName, each
 * selecting 1 only when a row matches; other command types fall through to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_NewOBDealer : DAL_OB<MD_BaseInfo_NewOBDealer>
    {
        public override object Scalar(MD_BaseInfo_NewOBDealer md)
        {
            switch (md.CmdType)
            {
                case 1: // the dealer of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_NewOBDealer WHERE DealerID = @DealerID", md);
                case 2: // the dealer of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_NewOBDealer WHERE DealerName = @DealerName", md);
            }
            return base.Scalar(md);
        }
    }
}

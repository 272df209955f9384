/*
 * Existence checks for the price kinds of one ISBN: command 1 matches kindID, command 2 kindName,
 * each selecting 1 only for a matching row; any other command type is left to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_OneISBNMuchPriceKind : DAL_OB<MD_BaseInfo_OneISBNMuchPriceKind>
    {
        public override object Scalar(MD_BaseInfo_OneISBNMuchPriceKind md)
        {
            switch (md.CmdType)
            {
                case 1: // the kind of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_OneISBNMuchPriceKind WHERE kindID = @kindID", md);
                case 2: // the kind of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_OneISBNMuchPriceKind WHERE kindName = @kindName", md);
            }
            return base.Scalar(md);
        }
    }
}

/*
 * Existence checks for book sizes: command 1 matches bookSizeID, command 2 the bookSize name, each
 * selecting 1 only when such a row exists; other command types go to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_BookSize : DAL_OB<MD_BaseInfo_BookSize>
    {
        public override object Scalar(MD_BaseInfo_BookSize md)
        {
            switch (md.CmdType)
            {
                case 1: // the size of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_BookSize WHERE bookSizeID = @bookSizeID", md);
                case 2: // the size of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_BookSize WHERE bookSize = @bookSize", md);
            }
            return base.Scalar(md);
        }
    }
}

/*
 * Checks whether a publisher's ISBN code is already stored: command 1 selects 1 for a matching
 * isbn; other command types go to DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PublishISBN : DAL_OB<MD_BaseInfo_PublishISBN>
    {
        public override object Scalar(MD_BaseInfo_PublishISBN md)
        {
            switch (md.CmdType)
            {
                case 1: // the publisher's ISBN code
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishISBN WHERE isbn = @isbn", md);
            }
            return base.Scalar(md);
        }
    }
}

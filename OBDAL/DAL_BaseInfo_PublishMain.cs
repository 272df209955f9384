using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PublishMain : DAL_OB<MD_BaseInfo_PublishMain>
    {
        public override object Scalar(MD_BaseInfo_PublishMain md)
        {
            switch (md.CmdType)
            {
                case 1: // the member place of this code
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishMain WHERE publishMain = @publishMain", md);
                case 2: // the member place of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishMain WHERE publishMainName = @publishMainName", md);
                case 3: // a book of the member place
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE PublishMain = @publishMain", md);
            }
            return base.Scalar(md);
        }
    }
}

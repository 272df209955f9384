using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Publish : DAL_OB<MD_BaseInfo_Publish>
    {
        public override object Scalar(MD_BaseInfo_Publish md)
        {
            switch (md.CmdType)
            {
                case 1: // the publisher of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Publish WHERE publishID = @publishID", md);
                case 2: // the publisher of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Publish WHERE publishName = @publishName", md);
                case 3: // a book of the publisher
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE PublishID = @publishID", md);
            }
            return base.Scalar(md);
        }
    }
}

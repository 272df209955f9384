using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PublishKindInfo : DAL_OB<MD_BaseInfo_PublishKindInfo>
    {
        public override object Scalar(MD_BaseInfo_PublishKindInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the publish kind of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishKindInfo WHERE publishkindID = @publishkindID", md);
                case 2: // the publish kind of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_PublishKindInfo WHERE publishkindName = @publishkindName", md);
                case 3: // a book of the publish kind
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE PublishKindID = @publishkindID", md);
            }
            return base.Scalar(md);
        }
    }
}

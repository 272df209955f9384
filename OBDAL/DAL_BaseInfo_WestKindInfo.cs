using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_WestKindInfo : DAL_OB<MD_BaseInfo_WestKindInfo>
    {
        public override object Scalar(MD_BaseInfo_WestKindInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the Western kind of this code
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_WestKindInfo WHERE kindID = @kindID", md);
                case 2: // the Western kind of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_WestKindInfo WHERE kindName = @kindName", md);
                case 3: // a book of the Western kind
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE WestKindID = @kindID", md);
            }
            return base.Scalar(md);
        }
    }
}

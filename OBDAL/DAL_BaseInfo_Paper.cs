using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Paper : DAL_OB<MD_BaseInfo_Paper>
    {
        public override object Scalar(MD_BaseInfo_Paper md)
        {
            switch (md.CmdType)
            {
                case 1: // the paper type of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Paper WHERE paperID = @paperID", md);
                case 2: // the paper type of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Paper WHERE paperName = @paperName", md);
                case 3: // a book on the paper type
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE PaperID = @paperID", md);
            }
            return base.Scalar(md);
        }
    }
}

using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Except : DAL_OB<MD_BaseInfo_Except>
    {
        public override object Scalar(MD_BaseInfo_Except md)
        {
            switch (md.CmdType)
            {
                case 1: // the negative kind of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Except WHERE exceptID = @exceptID", md);
                case 2: // a negative or positive kind of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Except WHERE exceptName = @exceptName UNION ALL SELECT 1 FROM BaseInfo_PositiveExcept WHERE positiveExceptName = @exceptName", md);
                case 3: // a book of the negative kind
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE ExceptID = @exceptID", md);
            }
            return base.Scalar(md);
        }
    }
}

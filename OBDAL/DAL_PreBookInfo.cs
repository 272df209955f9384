using OBModel;

namespace OBDAL
{
    public class DAL_PreBookInfo : DAL_OB<MD_PreBookInfo>
    {
        public override int Update(MD_PreBookInfo md)
        {
            switch (md.CmdType)
            {
                case MD_PreBookInfo.Up_BookSupIndex_PicNum: // the number of pictures of the books of the caller's condition
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE BookSupIndex SET PicNum = @picNumOri WHERE 1=1 " + md.sqlCondition, md);
            }
            return base.Update(md);
        }
    }
}

using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Series : DAL_OB<MD_BaseInfo_Series>
    {
        public override object Scalar(MD_BaseInfo_Series md)
        {
            switch (md.CmdType)
            {
                case 1: // the series of this ID
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Series WHERE SeriesID = @SeriesID", md);
                case 2: // the series of this name
                    return DAL_GlbVar.Scalar("SELECT 1 FROM BaseInfo_Series WHERE SeriesName = @SeriesName", md);
                case 3: // a book in the series
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE SeriesID = @SeriesID", md);
            }
            return base.Scalar(md);
        }
    }
}

using OBModel;

namespace OBDAL
{
    public class DAL_OneISBNPriceMultiType : DAL_OB<MD_OneISBNPriceMultiType>
    {
        public override object Scalar(MD_OneISBNPriceMultiType md)
        {
            switch (md.CmdType)
            {
                case 4: // the column in which the records of the data set differ
                    return DAL_GlbVar.Scalar("SELECT ColumnName FROM OneISBNPriceMultiType WHERE 1=1 " + md.sqlCondition + " LIMIT 1", md);
                case 5: // the records over a month old, 0 where one of the data set has a result or an adjusted price
                    return DAL_GlbVar.Scalar(@"SELECT CASE WHEN EXISTS (SELECT 1 FROM OneISBNPriceMultiType WHERE (ResultID IS NOT NULL OR AdjustPrice IS NOT NULL) " + md.sqlCondition + @")
                        THEN 0 ELSE (SELECT COUNT(*) FROM OneISBNPriceMultiType WHERE CreateDate <= date('now', 'localtime', '-1 month') " + md.sqlCondition + ") END", md);
            }
            return base.Scalar(md);
        }
    }
}

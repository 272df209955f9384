/*
 * Adds nothing to DAL_OB, so its default queries run on table OneISBNMultiPriceStatistics.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OneISBNMultiPriceStatistics : DAL_OB<MD_OneISBNMultiPriceStatistics>
    {
    }
}

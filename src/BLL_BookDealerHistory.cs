/*
 * Exposes a history import that hands the work to its own data-access instance and passes back,
 * through ImportNum, the count that instance reports.
 */
namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookDealerHistory : BLL_OB<MD_BookDealerHistory, DAL_BookDealerHistory>
    {
        DAL_BookDealerHistory DAL = new DAL_BookDealerHistory();

        public void ImportHistory(out int ImportNum)
        {
            DAL.ImportHistory(out ImportNum);
        }
    }
}

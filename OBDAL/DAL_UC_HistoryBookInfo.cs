/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_HistoryBookInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_HistoryBookInfo : DAL_OB<MD_UC_HistoryBookInfo>
    {
    }
}

/*
 * Binds MD_UC_HistoryBookInfo to DAL_UC_HistoryBookInfo through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
    public class BLL_UC_HistoryBookInfo : BLL_OB<MD_UC_HistoryBookInfo, DAL_UC_HistoryBookInfo>
    {
    }
}

/*
 * An empty subclass, so MD_BookRankListUC uses DAL_OB's data access unchanged.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookRankListUC : DAL_OB<MD_BookRankListUC>
    {
    }
}

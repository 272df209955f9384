/*
 * Reuses DAL_HighNumBook's book-list handling for MD_HighStockNumBook, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_HighStockNumBook : DAL_HighNumBook<MD_HighStockNumBook>
    {
    }
}

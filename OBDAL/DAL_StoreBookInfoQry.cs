/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreBookInfoQry.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreBookInfoQry : DAL_OB<MD_StoreBookInfoQry>
    {
    }
}

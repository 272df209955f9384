/*
 * Declares nothing; MD_BookStore_StoreInfo is served entirely by inherited DAL_OB members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookStore_StoreInfo : DAL_OB<MD_BookStore_StoreInfo>
    {
    }
}

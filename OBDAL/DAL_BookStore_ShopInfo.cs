/*
 * Adds no overrides, so MD_BookStore_ShopInfo uses DAL_OB's behaviour as it stands.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookStore_ShopInfo : DAL_OB<MD_BookStore_ShopInfo>
    {
    }
}

/*
 * Adds no members; MD_BookStoreInfo is read and written through DAL_OB alone.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookStoreInfo : DAL_OB<MD_BookStoreInfo>
    {
    }
}

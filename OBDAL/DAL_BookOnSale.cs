/*
 * Adds no overrides, so MD_BookOnSale uses DAL_OB's behaviour as it stands.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookOnSale : DAL_OB<MD_BookOnSale>
    {
    }
}

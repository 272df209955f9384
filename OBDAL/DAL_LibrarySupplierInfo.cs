/*
 * Adds nothing to DAL_OB, so its default queries run on table LibrarySupplierInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_LibrarySupplierInfo : DAL_OB<MD_LibrarySupplierInfo>
    {
    }
}

/*
 * Adds nothing to DAL_OB, so its default queries run on table OneISBNPriceMultiTitle.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OneISBNPriceMultiTitle : DAL_OB<MD_OneISBNPriceMultiTitle>
    {
    }
}

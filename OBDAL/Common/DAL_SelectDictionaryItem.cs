/*
 * Data access for MD_SelectDictionaryItem models, with no members beyond those DAL_OB supplies.
 */
using OBModel.Common;

namespace OBDAL.Common
{
    public class DAL_SelectDictionaryItem : DAL_OB<MD_SelectDictionaryItem>
    {
    }
}

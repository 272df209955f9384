/*
 * Declares no members, so every MD_OBSpiderFileCompare call runs DAL_OB's inherited code.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_OBSpiderFileCompare : DAL_OB<MD_OBSpiderFileCompare>
    {
    }
}

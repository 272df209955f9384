/*
 * Declares nothing of its own; all MD_BookGroupType data access comes from DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookGroupType : DAL_OB<MD_BookGroupType>
    {
    }
}

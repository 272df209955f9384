/*
 * An empty subclass, so MD_BookInfoUserCount uses DAL_OB's data access unchanged.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookInfoUserCount : DAL_OB<MD_BookInfoUserCount>
    {
    }
}

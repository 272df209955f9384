/*
 * Declares nothing; MD_DataProcessTaskSet is served entirely by inherited DAL_OB members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataProcessTaskSet : DAL_OB<MD_DataProcessTaskSet>
    {
    }
}

/*
 * Adds no members; MD_CreateReverseTask is read and written through DAL_OB alone.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_CreateReverseTask : DAL_OB<MD_CreateReverseTask>
    {
    }
}

/*
 * An empty subclass, so MD_CommStringReplace uses DAL_OB's data access unchanged.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_CommStringReplace : DAL_OB<MD_CommStringReplace>
    {
    }
}

/*
 * Adds no overrides, so MD_DataEnter uses DAL_OB's behaviour as it stands.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataEnter : DAL_OB<MD_DataEnter>
    {
    }
}

/*
 * Adds nothing to DAL_OB, so its default queries run on table ShowBookListUC.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_ShowBookListUC : DAL_OB<MD_ShowBookListUC>
    {
    }
}

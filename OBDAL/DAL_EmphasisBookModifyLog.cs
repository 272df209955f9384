/*
 * Declares nothing, so MD_EmphasisBookModifyLog relies wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_EmphasisBookModifyLog : DAL_OB<MD_EmphasisBookModifyLog>
    {
    }
}

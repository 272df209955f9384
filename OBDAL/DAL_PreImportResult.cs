/*
 * Adds nothing to DAL_OB, so its default queries run on table PreImportResult.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_PreImportResult : DAL_OB<MD_PreImportResult>
    {
    }
}

/*
 * Data access for MD_BookGeneralOutputFile models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.BookQry;

namespace OBDAL.BookQry
{
    public class DAL_BookGeneralOutputFile : DAL_OB<MD_BookGeneralOutputFile>
    {
    }
}

/*
 * Data access for MD_BookCorrectFlag models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BookCorrectFlag : DAL_OB<MD_BookCorrectFlag>
    {
    }
}

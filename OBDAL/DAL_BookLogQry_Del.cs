/*
 * Declares nothing, so MD_BookLogQry_Del relies wholly on DAL_OB's inherited members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookLogQry_Del : DAL_OB<MD_BookLogQry_Del>
    {
    }
}

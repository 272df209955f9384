/*
 * Adds nothing to DAL_OB, so its default queries run on table TelephoneQry.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_TelephoneQry : DAL_OB<MD_TelephoneQry>
    {
    }
}

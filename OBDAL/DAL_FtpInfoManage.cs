/*
 * Ties MD_FtpInfoManage to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_FtpInfoManage : DAL_OB<MD_FtpInfoManage>
    {
    }
}

/*
 * Data access for MD_NBSupAtpSetting that uses only the members inherited from DAL_OB.
 */
using OBModel._01DataTecDtp.NewBook;

namespace OBDAL._01DataTecDtp.NewBook
{
    public class DAL_NBSupAtpSetting : DAL_OB<MD_NBSupAtpSetting>
    {
    }
}

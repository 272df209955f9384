using OBModel._01DataTecDtp.NewBook;
using OBDAL._01DataTecDtp.NewBook;

namespace PELTEZO._01DataTecDtp.NewBook
{
    //【NBSupAtpSetting】
    public class BLL_NBSupAtpSetting : BLL_OB<MD_NBSupAtpSetting, DAL_NBSupAtpSetting>
    {

    }
}

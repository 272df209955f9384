/*
 * Business class for MD_DataProcessTaskSetGroup; BLL_OB supplies all behavior.
 */
using OBModel._01DataTecDtp.SaleDataHandle;
using OBDAL._01DataTecDtp.SaleDataHandle;
namespace PELTEZO._01DataTecDtp.SaleDataHandle
{
	public class BLL_DataProcessTaskSetGroup  : BLL_OB<MD_DataProcessTaskSetGroup , DAL_DataProcessTaskSetGroup >
	{

	}
}

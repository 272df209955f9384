/*
 * Business class for MD_SpecialStore; BLL_OB supplies all behavior.
 */
using OBModel._01DataTecDtp.SaleDataHandle;
using OBDAL._01DataTecDtp.SaleDataHandle;
namespace PELTEZO._01DataTecDtp.SaleDataHandle
{
	public class BLL_SpecialStore  : BLL_OB<MD_SpecialStore , DAL_SpecialStore >
	{

	}
}

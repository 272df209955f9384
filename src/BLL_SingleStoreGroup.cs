using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 库内单店分组
	/// </summary>
	public class BLL_SingleStoreGroup:BLL_OB<MD_SingleStoreGroup,DAL_SingleStoreGroup>
	{
	}
}

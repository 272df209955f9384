using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 书目分类
	/// </summary>
	public class BLL_BookGroupType:BLL_OB<MD_BookGroupType,DAL_BookGroupType>
	{
	}
}

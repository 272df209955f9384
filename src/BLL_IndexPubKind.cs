using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 指数-基尼系数_出版社类型计算
	/// </summary>
	public class BLL_IndexPubKind:BLL_OB<MD_IndexPubKind,DAL_IndexPubKind>
	{
	}
}

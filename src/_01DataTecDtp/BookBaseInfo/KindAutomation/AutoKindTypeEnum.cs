/*
 * Enumerates automatic classification methods with explicit codes: 0 to 9 in sequence, and 999 set
 * apart.
 */
namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public enum AutoKindTypeEnum
    {
        无分类=0,
        全自动=1,

        半自动=2,

        书名关键字=3,

        分类信息定义=4,

        建议上架类别=5,

        机器分类=6,

        智能分类=7,

        智能分类推荐=8,

        同ISBN分类=9,

        非书判断=999
    }
}

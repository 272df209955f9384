/*
 * Two enums classify book images: BookImageKind uses explicit codes with 9 set apart,
 * BookImageType numbers four types from 0.
 */
namespace PELTEZO.Common.BookImage
{
    public enum BookImageKind
    {
        未知 = 0,
        立封 = 1,
        平封 = 2,
        封底 = 3,
        版权 = 4,
        其它 = 9
    }

    public enum BookImageType
    {
        Cover = 0,
        MultImage = 1,
        Illustration = 2,
        Copyright = 3
    }
}

/*
 * Declares a model type that adds no members to those inherited from MD_OB.
 */
namespace OBModel.BookQry
{
    public class MD_BookGeneralOutputFile : MD_OB
    {
    }
}

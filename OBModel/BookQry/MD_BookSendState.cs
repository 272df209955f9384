/*
 * Subclasses MD_OB with an empty body, so every member is inherited.
 */
namespace OBModel.BookQry
{
    public class MD_BookSendState : MD_OB
    {
    }
}

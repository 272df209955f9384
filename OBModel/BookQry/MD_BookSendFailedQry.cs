namespace OBModel.BookQry
{
    /// <summary>The query of failed book sends; the caller narrows it with sqlCondition.</summary>
    public class MD_BookSendFailedQry : MD_OB
    {
    }
}

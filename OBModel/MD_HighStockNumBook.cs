namespace OBModel
{
    /// <summary>The list of high-stock book IDs, with the members of the high-sale list.</summary>
    public class MD_HighStockNumBook : MD_HighSaleNumBook
    {
    }
}

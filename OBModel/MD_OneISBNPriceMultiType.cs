namespace OBModel
{
    /// <summary>The one-ISBN-many-prices records (table OneISBNPriceMultiType); the caller's sqlCondition picks the data set.</summary>
    public class MD_OneISBNPriceMultiType : MD_OB
    {
    }
}

namespace OBSystem2014.Core.BLLIntf
{
    /// <summary>A business-logic class over the model T and its data-access class D.</summary>
    public interface IBLL<T, D>
    {
    }
}

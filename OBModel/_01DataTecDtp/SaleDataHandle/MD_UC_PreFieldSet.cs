namespace OBModel._01SolteRix.SaleDataHandle
{
    public class MD_UC_PreFieldSet : MD_OB
    {
    }
}

namespace OBModel
{
    /// <summary>The on-sale (stock) plans of a sale date; delaySalesRoomID: the sales rooms ("12,15,7") whose on-sale data is put off.</summary>
    public class MD_PlanTaskSet : MD_OB
    {
        public string saleDate { get; set; }
        public string delaySalesRoomID { get; set; }
    }
}

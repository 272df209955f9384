namespace PELTEZO
{
    using OBModel; using OBDAL;


    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookStore_GroupInfo : BLL_OB<MD_BookStroe_GroupInfo, DAL_BookStore_GroupInfo>
    {
    }
}

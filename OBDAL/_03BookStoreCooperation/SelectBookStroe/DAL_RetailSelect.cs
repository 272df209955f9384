/*
 * Binds MD_RetailSelect to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.SelectBookStroe;

namespace OBDAL._03BookStoreCooperation.SelectBookStroe
{
    public class DAL_RetailSelect : DAL_OB<MD_RetailSelect>
    {
    }
}

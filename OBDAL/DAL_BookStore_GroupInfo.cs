/*
 * Declares nothing, so MD_BookStroe_GroupInfo relies wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookStore_GroupInfo : DAL_OB<MD_BookStroe_GroupInfo>
    {
    }
}

/*
 * Closes the generic BLL_OB base over MD_SelectDictionaryItem and DAL_SelectDictionaryItem, adding
 * nothing.
 */
using OBModel;
using OBDAL;
namespace PELTEZO.Common
{
    public class BLL_SelectDictionaryItem : BLL_OB<OBModel.Common.MD_SelectDictionaryItem, OBDAL.Common.DAL_SelectDictionaryItem>
    {

    }
}

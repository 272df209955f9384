/*
 * Business-layer class pairing its model and data layer, adding no members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
    public class BLL_ShowBookListUC : BLL_OB<MD_ShowBookListUC, DAL_ShowBookListUC>
    { }
}

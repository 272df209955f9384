/*
 * Inherits all behaviour from BLL_OB over its model and data classes.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    public class BLL_BookCorrectFlag : BLL_OB<MD_BookCorrectFlag, DAL_BookCorrectFlag>
    {
    }
}

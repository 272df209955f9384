/*
 * Inherits all behaviour from BLL_OB over its model and data classes.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    public class BLL_KeywordToReplace : BLL_OB<MD_KeywordToReplace,DAL_KeywordToReplace>
    {
    }
}

/*
 * Adds two existence checks to the author-exception business class: each puts its argument on the
 * shared MD model, picks the matching command type, and returns true when Scalar gives back any
 * non-null value.
 */
using OBModel._02DataStandard.AuthorDataHandle;
using OBDAL._02DataStandard.AuthorDataHandle;
using OBModel;
using OBSystem2014.Core.Entity;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    public class BLL_AuthorExcept : BLL_OB<MD_AuthorExcept, DAL_AuthorExcept>
    {
        public bool ExistsExceptNum(string strExceptNum)
        {
            MD.ExceptNum = strExceptNum;
            MD.CmdType = EnumCmdType.ExistsExceptNum;
            return Scalar() != null;
        }

        public bool ExistsExceptName(string strExceptName)
        {
            MD.ExceptName = strExceptName;
            MD.CmdType = EnumCmdType.ExistsExceptName;
            return Scalar() != null;
        }


    }

}

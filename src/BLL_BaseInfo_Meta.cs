/*
 * Checks whether a given fvalue is present under a field name: both values and CmdType 1 go onto
 * MD, and a non-null Scalar result means present.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 -DMI
    /// </summary> 
    public class BLL_BaseInfo_Meta : BLL_OB<MD_BaseInfo_Meta, DAL_BaseInfo_Meta>
    {
        /// <summary>
        ///存在mate
        /// </summary>
        public bool ExistsFvalue(string fvalue, string fieldName)
        {
            MD.CmdType = 1;
            MD.fvalue = fvalue;
            MD.fieldName = fieldName;
            return this.Scalar() != null;
        }
    }
}

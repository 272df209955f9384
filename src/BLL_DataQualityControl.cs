/*
 * Checks a system's input by choosing CmdType 10 for store data or 11 otherwise. It returns true
 * unless the scalar equals 520. A null scalar converts to 0, which also gives true.
 */
using System;
using OBModel;
using OBDAL;


namespace PELTEZO
{
    public class BLL_DataQualityControl : BLL_OB<MD_DataQualityControl, DAL_DataQualityControl>
    {
        #region Input Error

        public bool CheckInputError(string sysid)
        {
            MD.SysID = sysid;
            if (MD.SysDataType == ESysDataType.Store)
            {
                MD.CmdType = 10;
            }
            else
            {
                MD.CmdType = 11;
            }
            return Convert.ToInt32(Scalar()) != 520;
        }
        #endregion
    }
}

/*
 * Checks whether a kind exists by querying with CmdType 2 and the given kind ID and name. One
 * overload only reports existence; the other also returns the level and superior from the matching
 * row. Each overload treats exactly one row as a match.
 */
using System;
using System.Data;
using OBDAL.BaseInfo;
using OBModel.BaseInfo;
using OBSystem2014.Core.Entity;
using Newtonsoft.Json;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_OBKindInfo BLL层
    /// 2014/9/19 11:13:40
    /// </summary>
    public class BLL_BaseInfo_OBKindInfo : BLL_OB<MD_BaseInfo_OBKindInfo, DAL_BaseInfo_OBKindInfo>
    {
        /// <summary>
        /// This class creates its own data access instance and sends both queries through it.
        /// </summary>
        private DAL_BaseInfo_OBKindInfo dal = new DAL_BaseInfo_OBKindInfo();

        public bool CheckKindExist(string KindName,string KindId,out int KindLevel,out string Superior)
        {
            var t = new MD_BaseInfo_OBKindInfo();
            t.Kind = KindId;
            t.KindVoidName = KindName;
            t.CmdType = 2;

            DataTable dt = dal.GetDataTable(t);

            if (dt == null)
                throw new Exception("验证分类失败！");

            // The out values are set only after the null check, so a failed query throws before
            // they are assigned.
            KindLevel = 0;
            Superior = "";

            // Zero or several matching rows both count as not found; the out values stay 0 and
            // empty.
            if (dt.Rows.Count != 1)
                return false;

            // Convert.ToInt16 throws if kindlevel is DBNull or exceeds the Int16 range.
            KindLevel = Convert.ToInt16(dt.Rows[0]["kindlevel"]);
            Superior = Convert.ToString(dt.Rows[0]["superior"]);

            return true;
        }


        public bool CheckKindExist(string KindName, string KindId)
        {
            var t = new MD_BaseInfo_OBKindInfo();
            t.Kind = KindId;
            t.KindVoidName = KindName;
            t.CmdType = 2;

            DataTable dt = dal.GetDataTable(t);

            if (dt == null)
                throw new Exception("验证分类失败！");

            if (dt.Rows.Count != 1)
                return false;

            return true;
        }
    }
}

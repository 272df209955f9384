/*
 * Works out where a mark sits in the mark tree and whether a mark may be deleted. Both methods
 * query through the shared MD model. GetNodelLevel reads MD.SupMarkID. IsCanDeleteMark overwrites
 * MD.SupMarkID while it lists children, and IsCanDeleteMsg overwrites MD.MarkID for its CHECKREF
 * scalar on each mark.
 */
using System;
using System.Collections.Generic;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat;
using System.Data;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat
{
    //【MarkBaseInfo】
    public class BLL_MarkBaseInfo : BLL_OB<MD_MarkBaseInfo, DAL_MarkBaseInfo>
    {
        private DAL_MarkBaseInfo dal = new DAL_MarkBaseInfo();
        /// <summary>
        /// 检测节点级别 ,root next 1 ,next 2,next 3等
        /// </summary>
        /// <returns></returns>
        public int GetNodelLevel()
        {
            // A null parent gives 0 and a parent of 0 gives 1. A positive parent is looked up
            // among all marks and its Levels plus one is returned, so a parent at level 2 yields
            // 3. A negative parent, or one not found in the rows, also gives 0.
            if (MD.SupMarkID == null)
            {
                return 0;
            }
            else if (MD.SupMarkID == 0)
            {
                return 1;
            }
            else if (MD.SupMarkID > 0)
            {
                this.MD.CmdType = (int)XX_CmdType.QUERYALL;
                DataTable dtSup = dal.GetDataTable(this.MD);
                if (dtSup.Rows.Count > 0)
                {
                    foreach (DataRow r in dtSup.Rows)
                    {
                        // The IDs are compared as text, so the MarkID column's string must equal
                        // the parent's integer string exactly.
                        if (r["MarkID"].ToString() == this.MD.SupMarkID.ToString())
                        {
                            return Convert.ToInt32(r["Levels"].ToString()) + 1;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// With IsIncludeCurrenetMark true, the direct children of MarkID and then MarkID itself
        /// are checked for references. With false, only MarkID itself is checked. The first
        /// failure stops the check and its message is returned in msg.
        /// </summary>
        public bool IsCanDeleteMark(int MarkID, out string msg, bool IsIncludeCurrenetMark = true)
        {
            if (IsIncludeCurrenetMark)
            {
                // Setting MD.SupMarkID to MarkID lists MarkID's direct children. The first column
                // of each returned row is taken as the child's mark ID.
                MD.CmdType = (int)XX_CmdType.QUERY;
                MD.SupMarkID = MarkID;
                DataTable dtDelete = this.GetDataTable(this.MD);
                if (dtDelete.Rows.Count > 0)
                {
                    foreach (DataRow item in dtDelete.Rows)
                    {

                        //不包含子级的任何相关记录
                        if (IsCanDeleteMsg(Convert.ToInt32(item[0].ToString()), out msg) != true)
                        {
                            // The 子级 prefix tells the caller that the blocking reference belongs
                            // to a child, not to MarkID itself.
                            msg = "子级" + msg;
                            return false;
                        }
                        //不包含子级的任意祖先辈相关记录
                        if (CheckSuffix(out msg) != true)
                        {
                            return false;
                        }
                    }
                }
                //当前标签的相关记录
                if (IsCanDeleteMsg(MarkID, out msg) != true)
                {
                    return false;
                }
            }
            else
            {
                //判断是否存在相关表记录
                if (IsCanDeleteMsg(MarkID, out msg) != true)
                {
                    return false;
                }
                //判断是否存在祖先相关的引用
                if (CheckSuffix(out msg) != true)
                {
                    return false;
                }
            }
            msg = "";
            return true;
        }

        private bool IsCanDeleteMsg(int markID, out string msg)
        {
            this.MD.CmdType = (int)XX_CmdType.CHECKREF;
            this.MD.MarkID = markID;
            object reference = Scalar();
            // Any non-null, non-DBNull scalar from CHECKREF counts as a reference, so even a
            // returned 0 blocks deletion.
            if (reference != null && reference != DBNull.Value)
            {
                msg = "标签已被使用不能删除";
                return false;
            }
            msg = "";
            return true;
        }
        private bool CheckSuffix(out string msg)
        {
            msg = "";
            return true;
        }
    }
}

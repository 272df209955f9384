/*
 * Reads the child marks of a parent and adds marks in bulk to authors, books or production items.
 * It then builds a summary and a per-target report from the counts that the insert leaves on MD.
 */
using System;
using System.Data;
using System.Linq;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【BookAuthorMark】
    public class BLL_BookAuthorMark : BLL_OB<MD_BookAuthorMark, DAL_BookAuthorMark>
    {
        /// <summary>
        /// 获取子级信息
        /// </summary>
        /// <param name="SupMarkId"></param>
        /// <returns></returns>
        public DataTable GetSubMarkInfo(int SupMarkId)
        {
            // MD.SupMarkID is a string in this model, so the ID is converted before the query.
            MD.SupMarkID = SupMarkId.ToString();
            MD.CmdType = (int)XX_CmdType.QUERYBYSUPMARKID;
            return GetDataTable(MD);
        }

        /// <summary>
        /// 批量加标签
        /// 作者、图书、生产信息公用
        /// 如果是图书，那么需要存储图书id，作者，需要存储作者id
        /// </summary>
        /// <param name="markIds">标签id串用逗号分割  XX,XX,XX</param>
        /// <param name="targetIds">目标id串用逗号分割  XX,XX,XX</param>
        /// <param name="markOf">目标类型：作者、图书、生产资料</param>
        /// <param name="sumarryMsg">标签汇总信息</param>
        /// <param name="msgDetail">标签详细信息</param>
        public void Bat_AddMark(string markIds, string targetIds, MarkOf markOf, out string sumarryMsg, out string msgDetail)
        {
            MD.XXID = targetIds;
            MD.MarkID = markIds;
            MD.MarkOf = markOf;
            MD.CmdType = (int)XX_CmdType.INSERT;
            // The messages below are built from MD.InsCnt and MD.PrizeCnt as they stand after
            // UpDate, keyed by target.
            UpDate(MD);

            // For example, InsCnt holding {A:3, B:2} gives a count of 2 targets and a markCount of
            // 5 marks.
            int count = MD.InsCnt.Keys.Count;
            int markCount = 0;
            foreach (var item in MD.InsCnt)
            {
                markCount += item.Value;
            }
            sumarryMsg = string.Format("为选择的【{0}】条数据总共添加【{1}】条标签信息;", count, markCount) + "\r\n";
            // Prize lines are added only for books, and the summary figure is the sum of all
            // PrizeCnt values.
            if (markOf == MarkOf.图书 && MD.PrizeCnt.Keys.Count > 0)
            {
                sumarryMsg = sumarryMsg + string.Format("其中有【{0}】条奖项标签,请在列表中填写获奖时间;", MD.PrizeCnt.Values.Sum()) + "\r\n";
            }
            sumarryMsg = sumarryMsg + "具体添加详细信息如下;\r\n";
            msgDetail = "";
            foreach (var item in MD.InsCnt)
            {
                msgDetail = msgDetail + string.Format("为【{0}】添加了【{1}】条标签信息;", item.Key, item.Value) + "\r\n";
                if (markOf == MarkOf.图书 && MD.PrizeCnt.Keys.Contains(item.Key))
                {
                    msgDetail = msgDetail + string.Format("其中有【{0}】条奖项标签;", MD.PrizeCnt[item.Key]) + "\r\n";
                }
            }
        }
    }
}

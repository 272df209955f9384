/*
 * Answers questions about sale-period settings by writing month, week and date bounds into the
 * shared model and running inherited queries chosen by CmdType. The existence checks read any
 * non-null scalar as true. MonthBeUsed chains several of these queries and resets the bounds
 * between them, so the order of its steps matters.
 */
namespace PELTEZO
{
	using System;
	using System.Data;
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_OnSaleDateSet : BLL_OB<MD_OnSaleDateSet, DAL_OnSaleDateSet>
    {
        /// <summary>
        /// CmdType isn't set here, so this query runs with whatever CmdType the model holds at that
        /// moment.
        /// </summary>
        public DataTable GetOnSaleDateInfo(string strMonth, int week)
        {
            MD.Month = strMonth;
            MD.Week = week;
            return GetDataTable();
        }

        /// <summary>
        /// 指定周是否存在
        /// </summary>
        /// <param name="saleDateW"></param>
        /// <returns></returns>
        public bool ExistWeek(int saleDateW, int saleDataM)
        {
            MD.Week = saleDateW;
            MD.SaleDateMonth = saleDataM;
            MD.CmdType = 2;
            return Scalar() != null;

        }

        /// <summary>
        /// 判断指定年月周中的开始与结束周在是否在XXX月Ｙ周与ＸＸＸ月X周中存在
        /// </summary>
        /// <param name="saleDateBegin"></param>
        /// <param name="saleDateEnd"></param>
        /// <returns></returns>
        public bool WeekBeUsed(int saleDateBegin, int saleDateEnd)
        {
            MD.SaleDateBegin = saleDateBegin;
            MD.SaleDateEnd = saleDateEnd;
            MD.CmdType = 3;
            return Scalar() != null;

        }

        /// <summary>
        /// 指定月是否存在
        /// </summary>
        /// <param name="saleDate"></param>
        /// <returns></returns>
        public bool ExistMonth(int saleDate)
        {
            MD.SaleDateMonth = saleDate;
            MD.CmdType = 1;
            return Scalar() != null;
        }

        /// <summary>
        /// 判断月是否已经被使用了
        /// </summary>
        /// <param name="saleDateM"></param>
        /// <param name="saledate"></param>
        /// <param name="type">1代表是增加，2代表修改月</param>
        /// <returns></returns>
        public bool MonthBeUsed(int saleDateM, int saledate, int type)
        {
            // Begin and end are both set to saledate, so the CmdType 3 range check tests that one
            // date.
            MD.SaleDateMonth = saleDateM;
            MD.SaleDateBegin = saledate;
            MD.SaleDateEnd = saledate;
            // Type 1 (adding) uses CmdType 4 and returns true at once on any hit. Otherwise it
            // falls through to the final range check.
            if (type == 1)
            {
                MD.CmdType = 4;
                if (Scalar() != null)
                {
                    return true;
                }
            }
            else
            {
                // For edits, CmdType 5 fetches a stored month date. With a stored 120 and a
                // saledate of 100, the range check first runs on 120, then the bounds go back to
                // 100 for the final check.
                MD.CmdType = 5;
                object monthDateValue = Scalar();
                if (monthDateValue != null)
                {
                    int monthDate = Convert.ToInt32(monthDateValue);
                    if (monthDate > saledate)
                    {
                        MD.SaleDateBegin = monthDate;
                        MD.SaleDateEnd = monthDate;
                        MD.CmdType = 3;
                        if (Scalar() != null)
                        {
                            return true;
                        }
                        // The bounds are restored so the final CmdType 3 check below tests
                        // saledate, not the stored date.
                        MD.SaleDateBegin = saledate;
                        MD.SaleDateEnd = saledate;
                    }
                }
            }
            // Every path that hasn't already returned ends here, with CmdType 3 on the current
            // bounds.
            MD.CmdType = 3;
            if (Scalar() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A reversed range such as 5 to 3 fails at once. Otherwise, a CmdType 6 scalar above 3
        /// fails, and a null scalar converts to 0 and passes.
        /// </summary>
        public bool WeekReasonable(int startDate, int endDate)
        {
            if (startDate > endDate)
            {
                return false;
            }
            MD.SaleDateBegin = startDate;
            MD.SaleDateEnd = endDate;
            MD.CmdType = 6;
            if (Convert.ToInt32(Scalar()) > 3)
            {
                return false;
            }
            return true;
        }
    }
}

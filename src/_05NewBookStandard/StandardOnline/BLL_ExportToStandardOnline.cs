/*
 * Runs automatic standardisation in pages of books. d.InitBookToAutoStandard runs first, then the
 * loop reads pages with CmdType 9, keyed by a MinBookID cursor. Each page goes to
 * BLL_StdTaskProcess.AutoStandard, and any non-empty result is inserted. Progress is reported
 * through the callback after each page is read.
 */
using System;
using System.Data;
using OBDAL._05NewBookStandard.StandardOnline;
using OBModel._05NewBookStandard.StandardOnline;
using PELTEZO._05NewBookStandard.NewBookAudit;
using OBModel._05NewBookStandard;
using Newtonsoft.Json;
using OBSystem2014.Core.Entity;

namespace PELTEZO._05NewBookStandard.StandardOnline
{
    /// <summary>
    /// BLL_ExportToStandardOnline BLL层
    /// 2015/6/18 13:10:39
    /// </summary>
    public class BLL_ExportToStandardOnline : BLL_OB<MD_ExportToStandardOnline, DAL_ExportToStandardOnline>
    {
        /// <summary>
        /// 初始化自动标准开始
        /// </summary>
        public void DoAutoStandard(Action<int,int> fun)
        {
            d.InitBookToAutoStandard();

            int bookcount = d.GetBookCount();
            MD.MinBookID = 0;
            MD.CmdType = 9;

            // For example, 25000 books read in pages of 10000, 10000 and 5000 report 10000/25000,
            // 20000/25000 and 25000/25000, and the loop then stops.
            int readCount = 0;

            while (true)
            {
                DataTable dt = GetDataTable();
                readCount += dt.Rows.Count;

                // The total is raised when more rows arrive than were counted, so the reported
                // progress never exceeds its total.
                if (readCount > bookcount)
                    bookcount = readCount;

                fun(readCount, bookcount);


                BLL_StdTaskProcess autoprocess = new BLL_StdTaskProcess();

                DataTable dtStandard = autoprocess.AutoStandard(dt);

               

                if (dtStandard.Rows.Count > 0)
                {
                    d.InsertToAutoStandardInfo(dtStandard);
                }

                dtStandard.Dispose();

                

                // A page with fewer than 10000 rows ends the loop, and this includes an empty
                // page. The loop therefore stops before the last-row lookup below, which would
                // fail on zero rows.
                if (dt.Rows.Count < 10000)
                    break;

                // The next page is read from the last BookID of this page, so BookID order is the
                // paging key.
                MD.MinBookID = Convert.ToInt32(dt.Rows[dt.Rows.Count - 1]["BookID"]);
                dt.Dispose();
            }
        }
    }
}

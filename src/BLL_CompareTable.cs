/*
 * Runs comparison-table queries and builds by writing parameters into the shared model MD, with
 * CmdType choosing the data-access branch: 1 for the kind list and the build insert, 2 for the
 * main query, 3 and 4 for the build-readiness check. Every method writes MD in place, so fields a
 * method doesn't set keep the values left by an earlier call.
 */
namespace PELTEZO
{
	using System;
	using System.Data;
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_CompareTable : BLL_OB<MD_CompareTable, DAL_CompareTable>
    {
        public DataTable QryFrmMain(string ContrastID, string EndDate, string KindID, string Comment)
        {
            MD.ContrastID = ContrastID;
            MD.EndDate = EndDate;
            MD.KindID = KindID;
            MD.Comment = Comment;
            MD.CmdType = 2;
            return this.GetDataTable();
        }
        public DataTable QryKindID()
        {
            MD.CmdType = 1;
            return this.GetDataTable();
        }
        /// <summary>
        /// Step 3 reads a stored sale date for the contrast ID. If it is 0, the caller's
        /// IntSaleDate is used and the run is marked as a first build. Both steps read Rows[0][0],
        /// so an empty result throws.
        /// </summary>
        public bool CanBuildContrastSaleInfo(string ContrastID, int IntSaleDate, out string Str)
        {
            Str = "";            
            bool blFirst = false;
            MD.ContrastID = ContrastID;
            MD.CmdType = 3;
            MD.IntSaleDate = Convert.ToInt32(this.GetDataTable().Rows[0][0]);
            if (MD.IntSaleDate == 0)
            {
                MD.IntSaleDate = IntSaleDate;
                blFirst = true;
            }

            MD.CmdType = 4;            
            MD.blFirstBuild = blFirst;
            // The step 4 result decides the outcome: 0 gives the message and false, any other
            // value gives true.
            MD.IntSaleDate = Convert.ToInt32(this.GetDataTable().Rows[0][0]);
            if (MD.IntSaleDate == 0)
            {
                Str = "已经存在最新的对比表数据!";
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Any exception from Insert is caught, and its message is returned in Str with false.
        /// </summary>
        public bool BuildContrastSaleInfo(string KindID, int TopN, out string Str)
        {
            Str = "";
            MD.KindID = KindID;
            MD.TopN = TopN;
            MD.CmdType = 1;
            try
            {
                this.Insert();
            }
            catch (Exception en)
            {
                Str = en.Message.ToString();
                return false;
            }
            return true;
        }
    }

	
}

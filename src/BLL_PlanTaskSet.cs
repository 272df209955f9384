/*
 * Plan-task queries and inserts for a sale date, each setting MD.CmdType and saleDate before its
 * data call.
 */
using System;
using System.Linq;
using OBModel;
using OBDAL;
using System.Data;

namespace PELTEZO
{
    public class BLL_PlanTaskSet : BLL_OB<MD_PlanTaskSet, DAL_PlanTaskSet>
    {
        public bool CanInsOnSalePlan(int saledate)
        {
            MD.CmdType = 3;
            MD.saleDate = saledate.ToString();
            return GetDataTable().Rows.Count > 0;
        }

        public DataTable QryDelaySalesRoomInfo(int saledate)
        {
            MD.CmdType = 4;
            MD.saleDate = saledate.ToString();
            return GetDataTable();
        }

        /// <summary>
        /// Keeps each comma entry's part before its first underscore, so 12_A,15 becomes 12,15; an
        /// entry starting with an underscore stays whole. The joined IDs are inserted with CmdType
        /// 3.
        /// </summary>
        public int InsDelaySalesRoomPlan(string saledate, string salesRoomInfo)
        {
            MD.saleDate = saledate;
            string[] rooms = salesRoomInfo.Split(',');
            string roomIds = "";
            for (int i = 0; i < rooms.Count(); i++)
            {
                if (rooms[i].IndexOf('_') > 0)
                {
                    roomIds += rooms[i].Substring(0, rooms[i].IndexOf('_')) + ",";
                }
                else
                {
                    roomIds += rooms[i] + ",";
                }
            }
            MD.delaySalesRoomID = roomIds.TrimEnd(new char[] { ',' });
            MD.CmdType = 3;
            return Insert();
        }

        public DataTable QrySubmittedWithoutOnSale(string saledate)
        {
            MD.saleDate = saledate;
            MD.CmdType = 5;
            return GetDataTable();
        }
    }
}

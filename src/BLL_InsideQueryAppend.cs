/*
 * Wraps the query-condition page's lookups. Each method writes its inputs and a CmdType onto the
 * shared MD model and then calls GetDataTable, GetDataSet, UpDate or Scalar. The same CmdType
 * number shows up with different calls, so a method is identified by its number and its call
 * together. Values left on MD by one method, such as TaskID, stay there for later calls.
 */
using System;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 库内查询 - 增加条件
	/// </summary>
	public class BLL_InsideQueryAppend:BLL_OB<MD_InsideQueryAppend,DAL_InsideQueryAppend>
	{	

		/// <summary>
		/// 页面LOAD事件所触发的Sql
		/// </summary>
		public DataSet DsLoadBegin(bool isReadOnly)
		{
			MD.IsReadOnly = isReadOnly;

			MD.CmdType = 1;

			return this.GetDataSet(MD);
		}

		/// <summary>
		/// 获取指定任务ID的查询条件
		/// </summary>
		public DataTable GetQryCondition(int taskid)
		{
			MD.TaskID = taskid;
			MD.CmdType = 1;
			return GetDataTable();
		}

		/// <summary>
		/// 获取显示的字段
		/// </summary>
		public DataTable GetShowFields()
		{
			MD.CmdType = 2;
            return this.GetDataTable();		
		}

		/// <summary>
		/// 获取渠道代理商信息
		/// </summary>
		public DataTable GetDealerInfo(int dealerType)
		{
			// Stored one lower than passed in, so an argument of 3 is stored as DealerType 2.
			MD.DealerType = dealerType - 1;

			MD.CmdType = 3;

			return this.GetDataTable();
		}

		/// <summary>
		/// 获取分类信息
		/// </summary>
		public DataSet GetKindInfo(int kindLevel)
		{
			MD.KindLevel = kindLevel;

			// CmdType 2 also appears in GetShowFields, but this method goes through GetDataSet
			// instead of GetDataTable.
			MD.CmdType = 2;

			return GetDataSet(MD);
			
		}

		/// <summary>
		/// 获取区域信息
		/// </summary>
		/// <returns></returns>
		public DataSet GetZoneInfo(int zoneType)
		{
			MD.ZoneLevel = zoneType;
			
			MD.CmdType = 3;

			return GetDataSet(MD);
		}

		/// <summary>
		/// 查找MAIN表数据
		/// </summary>
		public DataTable QryMain()
		{
			MD.CmdType = 4;

            return this.GetDataTable();
		}

		/// <summary>
		/// 把选中的字段插入到NEW_Insert表中
		/// </summary>
		public int SelectIntoNoAsyncExecute(bool blNewFlag, string strTaskID, string strTableName, string strFromTableName)
		{
			MD.blNewFlag = blNewFlag;

			// Throws FormatException on non-numeric text, while a null string becomes 0.
			MD.TaskID = Convert.ToInt32(strTaskID);
			// Copies the task ID into a static. GetRankStrSql in BLL_InsideQueryMain reads that
			// static to name its output table.
			MD_InsideQryCommon.TaskID = MD.TaskID;

			MD.strTable = strTableName;

			MD.strFromTableName = strFromTableName;

			MD.CmdType = 1;

			return this.UpDate();
		}

		/// <summary>
		/// 查询选定的任务条数
		/// </summary>
		/// <returns>选定的任务条数</returns>
		public int QryTaskCount()
		{
			// Sets no TaskID, so it relies on whatever earlier calls left on MD.
			MD.CmdType = 1;

			// A null scalar converts to 0.
			return Convert.ToInt32(this.Scalar());
		}
		
		/// <summary>
		/// 根据版次索引得到相关名称
		/// </summary>
		public DataTable GetVersion(int versionIndex)
		{
			MD.Version = versionIndex;

			MD.CmdType = 5;
            return this.GetDataTable();
		}

		/// <summary>
		/// 根据系列索引得到相关名称
		/// </summary>
		public DataTable GetSeries(int seriesIndex)
		{
			MD.Series = seriesIndex;

			MD.CmdType = 6;

            return this.GetDataTable();
		}

	}
}

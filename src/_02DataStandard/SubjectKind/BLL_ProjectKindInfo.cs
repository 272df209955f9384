/*
 * Checks and imports category data. CheckKindExist asks the data layer (CmdType 2) whether exactly
 * one row matches a kind id and name. ImportBookData reads a structured file through a reader
 * chosen from MD.FilePath and first requires all four fields in Flds in the header. It then
 * receives the data in chunks, drops columns not in Flds, and passes each chunk to InsertExcelData
 * with CmdType 4. ImportValidataNull reads the same file and returns the sheet row numbers whose
 * category id or name is blank.
 */
using OBDAL._02DataStandard.SubjectKind;
using OBModel._02DataStandard.SubjectKind;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonLib.StructuredDataFileParser.SELECTOR;
using CommonLib.StructuredDataFileParser.CORE;

namespace PELTEZO._02DataStandard.SubjectKind
{
    /// <summary>
    /// 功能描述：项目书目分类表 业务逻辑类
    /// </summary>
    public class BLL_ProjectKindInfo : BLL_OB<MD_ProjectKindInfo, DAL_ProjectKindInfo>
    {

        #region 是否存在分类的校验
        /// <summary>
        /// 是否存在分类的校验
        /// </summary>
        /// <param name="KindName"></param>
        /// <param name="KindID"></param>
        public bool CheckKindExist(string KindName, string KindID)
        {
            this.MD.KindID = KindID;
            this.MD.KindName = KindName;
            this.MD.CmdType = 2;
            DataTable exts = base.GetDataTable(this.MD);
            // A null table is treated as a failed query and raised as an exception, not reported
            // as "not found".
            if (exts == null) throw new Exception("验证分类失败！");
            // Zero matches and several matches both count as not existing.
            if (exts.Rows.Count != 1)
                return false;
            return true;
        }
        #endregion
        #region 分类的导入


        public string ImportBookData()
        {
            string msg = string.Empty;
            try
            {
                IFileReader reader = ReaderSelector.SelectReader(MD.FilePath);
                // The reader is given CheckHaveFieldNameRow as its field check, which accepts any
                // list holding at least one required field.
                reader.CheckFieldValid = this.CheckHaveFieldNameRow;
                // Names containing "column" in any case are left out of the list that is checked
                // for missing fields.
                List<string> fields = reader.GetFieldList(0).Where(o => !o.ToLower().Contains("column")).ToList();
                string missingFields;
                if (!this.CheckHaveFieldNameRowMsg(fields, out missingFields))
                {
                    return msg = "导入失败,缺少字段：" + missingFields + ",请检查后重新导入!";
                }
                int RowIndex = 0;

                reader.ReadData(0, new HandlerGetDataCallBack(delegate(DataTable dtRet, bool isOver)
                {
                    MD.CmdType = 4;
                    List<string> columnNames = new List<string>();
                    for (int i = 0; i < dtRet.Columns.Count; i++)
                    {
                        // Inner spaces are taken out of the names, as the field check does.
                        dtRet.Columns[i].ColumnName = dtRet.Columns[i].ColumnName.Replace(" ", "");
                        columnNames.Add(dtRet.Columns[i].ColumnName.ToLower());
                    }
                    // Any column whose lower-cased, space-free name is not one of the four
                    // required fields is removed before the insert.
                    List<string> colList = columnNames.Except(Flds).ToList();
                    foreach (string col in colList)
                    {
                        dtRet.Columns.Remove(col);
                    }
                    MD.ImportData = dtRet;
                    this.d.InsertExcelData(MD);
                    RowIndex += dtRet.Rows.Count;
                    // Each chunk is emptied and disposed once it has been inserted.
                    dtRet.Rows.Clear();
                    dtRet.Dispose();

                    // msg becomes the success text only when a chunk reports isOver; otherwise the
                    // empty string is returned.
                    if (isOver)
                    {
                        GC.Collect();
                        msg = "导入成功";
                    }
                }));
            }
            catch (Exception ex)
            {
                msg = "导入失败,详细信息：" + ex.Message;
                // The failure text is built and then rethrown, so callers get this message as an
                // exception, not as a return value.
                throw new Exception(msg);
            }
            return msg;
        }

        /// <summary>
        /// 检查缺失的字段
        /// </summary>
        /// <returns></returns>
        public bool CheckHaveFieldNameRowMsg(List<string> fields, out string missingFields)
        {
            bool IsHaving = true;
            missingFields = "";

            foreach (string fld in Flds)
            {
                // Header names are compared lower-cased, trimmed and with inner spaces removed, so
                // "分类 ID" matches 分类id.
                if (!fields.Exists(f => f.ToLower().Trim().Replace(" ", "") == fld))
                {
                    missingFields += fld + ",";
                    IsHaving = false;
                }
            }

            // Missing 分类ID and 上级分类ID give "分类id,上级分类id".
            missingFields = missingFields.Trim(',');
            return IsHaving;
        }

        /// <summary>
        /// The four required column names, lower-cased; the import, the field checks and the null
        /// check all rely on these names.
        /// </summary>
        private List<string> Flds = "分类ID,分类名称,上级分类ID,上级分类名称".ToLower().Split(',').ToList();
        /// <summary>
        /// 判断列名中是否含有任一必需字段
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public bool CheckHaveFieldNameRow(List<string> fields)
        {
            bool IsHaving = false;

            foreach (string fld in Flds)
            {
                // Unlike CheckHaveFieldNameRowMsg, inner spaces are not removed here, and one
                // matching field is enough.
                if (fields.Exists(f => f.ToLower().Trim() == fld))
                {
                    IsHaving = true;
                    break;
                }
            }
            return IsHaving;
        }

        //导入校验
        public List<int> ImportValidataNull()
        {
            IFileReader reader = ReaderSelector.SelectReader(MD.FilePath);
            reader.CheckFieldValid = this.CheckHaveFieldNameRow;
            List<string> fields = reader.GetFieldList(0);

            int RowIndex = 0;
            // Starts at 1 so the first data row is numbered 2, with the header counted as row 1.
            int rowcount = 1;
            List<int> nullRow = new List<int>();
            reader.ReadData(0, new HandlerGetDataCallBack(delegate(DataTable dtRet, bool isOver)
            {
                foreach (DataColumn col in dtRet.Columns)
                    col.ColumnName = col.ColumnName.Replace(" ", "");

                foreach (DataRow dr in dtRet.Rows)
                {
                    rowcount++;
                    // Reading 分类ID and 分类名称 by name requires those columns once spaces are
                    // stripped; a blank value in either one records the row.
                    if (dr["分类ID"].ToString() == "" || dr["分类名称"].ToString() == "")
                    {
                        nullRow.Add(rowcount);
                    }
                }

                RowIndex += dtRet.Rows.Count;
                dtRet.Rows.Clear();
                dtRet.Dispose();

                if (isOver)
                {
                    GC.Collect();
                }
            }));
            return nullRow;
        }

        #endregion
    }
}

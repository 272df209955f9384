/*
 * Imports a keyword-to-category sheet. ImportBookData opens MD.FilePath with a reader and rejects
 * the file unless every name in Flds appears as a header. For each table the reader hands back, it
 * keeps only the Flds columns, drops duplicate rows and inserts them through d, with MD set to
 * Insert. The two header checks share the same five names. BLL_ProjectMonitor at the end adds no
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OBModel._02DataStandard.SubjectKind;
using OBDAL._02DataStandard.SubjectKind;
using CommonLib;
using OBSystem2014.Core.Entity;

namespace PELTEZO._02DataStandard.SubjectKind
{
    public class BLL_ProjectKindMapInfo : BLL_OB<MD_ProjectKindMapInfo, DAL_ProjectKindMapInfo>
    {
        /// <summary>
        /// 导入数据
        /// </summary>
        public string ImportBookData()
        {
            string msg = string.Empty;
            try
            {
                var reader = CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(MD.FilePath);
                reader.CheckFieldValid = this.CheckHaveFieldNameRow;
                // Headers containing "column", in any case, are removed before the check below, so
                // they never count as fields.
                List<string> FieldList = reader.GetFieldList(0).Where(o => !o.ToLower().Contains("column")).ToList();
                string missingFields = "";
                // A missing header returns the failure text without throwing. Read and insert
                // errors instead reach the catch and are rethrown.
                if (!(CheckHaveFieldNameRowMsg(FieldList, out missingFields)))
                    return msg = $"导入失败,缺少字段：{missingFields}，请检查后重新导入!";
                int RowIndex = 0;
                reader.ReadData(0, (dtRet, isOver) =>
                {
                    MD.CmdType = EnumCmdType.Insert;
                    List<string> fieldlist = new List<string>();
                    for (int i = 0; i < dtRet.Columns.Count; i++)
                        fieldlist.Add(dtRet.Columns[i].ColumnName.ToLower());
                    // Lower-casing the names keeps this comparison in step with Flds, which is
                    // lower-cased too. Any column outside Flds is removed from the table.
                    foreach (var item in fieldlist.Except(Flds).ToList())
                        dtRet.Columns.Remove(item);
                    // Keeps distinct rows over four columns only, so the category-name column is
                    // not in the inserted table. Two rows equal in these four collapse to one.
                    // Duplicates are removed only within this one table, not across tables from
                    // separate callbacks.
                    MD.ImportData = DistinctData(dtRet, new string[] { "分类ID", "关键词", "优先级", "包含类型" });
                    d.Insert(MD);
                    RowIndex += dtRet.Rows.Count;
                    dtRet.Rows.Clear();
                    dtRet.Dispose();
                    // msg becomes the success text only on the final table; if no call reports
                    // isOver, the method returns an empty string.
                    if (isOver)
                    {
                        GC.Collect();
                        msg = "导入成功";
                    }
                });
            }
            catch (Exception e)
            {
                // Read and insert failures are rethrown with the failure text prefixed, so callers
                // get an exception rather than a returned message.
                msg = ("导入失败,详细信息：" + e.Message);
                throw new Exception(msg);
            }
            return msg;
        }

        /// <summary>
        /// Lower-cased required headers. They serve both as the list that must all be present and
        /// as the columns kept for insert.
        /// </summary>
        private List<string> Flds = "分类ID,分类,关键词,包含类型,优先级".ToLower().Split(',').ToList();

        /// <summary>
        /// 验证字段：所有字段都存在才通过
        /// </summary>
        /// <param name="fields">字段表</param>
        /// <returns></returns>
        public bool CheckHaveFieldNameRowMsg(List<string> fields, out string missingFields)
        {
            // Each required name must equal some header after lower-casing, trimming and removing
            // inner spaces, so "分类 ID" matches. Missing names are joined with commas and the
            // trailing comma is trimmed: headers 分类ID and 关键词 alone give "分类,包含类型,优先级" and false.
            missingFields = "";
            bool isOk = true;
            foreach (string fld in Flds)
            {
                if (!(fields.Exists(f =>
                {
                    if (f.ToLower().Trim().Replace(" ", "") != fld)
                        return false;
                    else
                        return true;
                })))
                {
                    missingFields += fld + ",";
                    isOk = false;
                }
            }
            missingFields = missingFields.Trim(new char[] { ',' });
            return isOk;
        }

        /// <summary>
        /// 验证字段：有一个字段复合条件就通过
        /// </summary>
        /// <param name="fields">字段表</param>
        /// <returns></returns>
        public bool CheckHaveFieldNameRow(List<string> fields)
        {
            // Returns true as soon as one header equals one of the five names after lower-casing
            // and trimming. Unlike the check above, inner spaces are kept, so "分类 ID" does not
            // count here.
            bool found = false;
            foreach (var fld in "分类ID,分类,关键词,包含类型,优先级".ToLower().Split(',').ToList())
            {
                if (fields.Exists(f =>
                {
                    if (f.ToLower().Trim() != fld)
                        return false;
                    else
                        return true;
                }))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// 根据条件去重复
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filedNames"></param>
        /// <returns></returns>
        private DataTable DistinctData(DataTable dt, string[] filedNames)
        {
            // ToTable with distinct set keeps only the listed columns, in that order, with one row
            // per distinct combination of their values.
            return dt.DefaultView.ToTable("Dist", true, filedNames);
        }
    }

    public class BLL_ProjectMonitor : BLL_OB<MD_ProjectMonitor, DAL_ProjectMonitor>
    {

    }
}

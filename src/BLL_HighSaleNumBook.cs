/*
 * Validates book IDs and imports a file of book IDs. ImportBookData picks a reader for
 * MD.FilePath, checks the header against the expected field list, then streams the data in chunks,
 * inserting each chunk with CmdType 3 through the shared model. The two ID checks use CmdType 2
 * and 1, and each treats any non-null scalar as found.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using OBModel; using OBDAL;
using CommonLib.StructuredDataFileParser.SELECTOR;
using CommonLib.StructuredDataFileParser.CORE;


namespace PELTEZO
{
    public class BLL_HighSaleNumBook : BLL_OB<MD_HighSaleNumBook, DAL_HighSaleNumBook>
    {
        /// <summary>
        /// These are the expected header names, lower-cased. Splitting on commas allows a list, but
        /// here it gives the single name ob_bookid.
        /// </summary>
        List<string> Flds = "OB_BookID".ToLower().Split(',').ToList();

        public bool ExistsBookID(string BookID)
        {
            MD.BookID = BookID;
            MD.CmdType = 2;
            return Scalar() != null;
        }

        public bool BookIDIsRight(string BookID)
        {
            this.MD.BookID = BookID;
            MD.CmdType = 1;
            return Scalar() != null;
        }

        public string ImportBookData()
        {
            string msg = string.Empty;
            try
            {
                IFileReader reader = ReaderSelector.SelectReader(MD.FilePath);
                reader.CheckFieldValid = CheckHaveFieldNameRow;

                // Headers containing "column" are dropped before counting. More headers than
                // expected fields rejects the file with a message and no import.
                List<string> heardFields = reader.GetFieldList(0).Where(o => (!o.ToLower().Contains("column"))).ToList();
                if (heardFields.Count > this.Flds.Count)
                {
                    return "请删除表格中多余的列,";
                }

                string missingFields = "";
                // The header " OB_Book ID " becomes ob_bookid after lower-casing, trimming and
                // removing spaces, so it matches. Missing names come back comma-joined.
                if (!CheckHaveFieldNameRowMsg(heardFields, out missingFields))
                {
                    return msg = "缺少字段：" + missingFields + "，请检查!";
                }
                int RowIndex = 0;
                // The reader calls this once per chunk. msg becomes the success text only on the
                // chunk flagged isOver, so if no chunk is flagged, the method returns an empty
                // string.
                reader.ReadData(0, (dtRet, isOver) =>
                {
                    MD.CmdType = 3;
                    MD.ImportData = dtRet;

                    Insert(MD);

                    RowIndex += dtRet.Rows.Count;

                    // Each chunk's table is cleared and disposed right after its insert, so it is
                    // not used again.
                    dtRet.Rows.Clear();
                    dtRet.Dispose();
                    if (isOver)
                    {
                        GC.Collect();
                        msg = "导入成功";
                    }
                });
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a new Exception carrying this text. The caller gets an
                // exception, not a returned failure string.
                msg = "导入失败,详细信息：" + ex.Message;
                throw new Exception(msg);
            }
            return msg;
        }

        public bool CheckHaveFieldNameRowMsg(List<String> fields, out String missingFields)
        {
            missingFields = "";
            bool Valid = true;

            foreach (string fld in Flds)
            {
                if (!fields.Exists(f =>
                {
                    if (f.ToLower().Trim().Replace(" ", "") == fld) return true;
                    return false;
                }))
                {
                    missingFields += fld + ",";
                    Valid = false;
                }
            }
            missingFields = missingFields.Trim(',');
            return Valid;
        }

        /// <summary>
        /// Set as the reader's header-row test. It returns true as soon as any expected name
        /// matches after lower-casing and trimming, but it keeps inner spaces, unlike
        /// CheckHaveFieldNameRowMsg.
        /// </summary>
        public bool CheckHaveFieldNameRow(List<String> fields)
        {
            bool valid = false;
            foreach (string fld in "OB_BookID".ToLower().Split(',').ToList())
            {
                if (fields.Exists(f =>
                {
                    if (f.ToLower().Trim() == fld) return true;
                    return false;
                }))
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }


    }
}

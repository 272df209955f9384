/*
 * Standardizes and imports author records through the shared MD model. One pass walks authors in
 * batches keyed on minAuthorID and writes back names and introductions whose standardized text
 * differs. Another reads a structured data file chosen by ReaderSelector, merges each row with the
 * stored author, truncates the text and hands each chunk to Insert. A third uploads portraits
 * found in a folder, using the ID in each file name. Every call sets fields such as FilePath,
 * AuthorID or TrueID, picks a CmdType and then calls a base data method, so values left on MD by
 * one call are still there for the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;
using OBModel._02DataStandard.AuthorDataHandle;
using OBDAL._02DataStandard.AuthorDataHandle;
using CommonLib.StructuredDataFileParser.SELECTOR;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// Each method writes MD before its data call, so two calls running at once on one instance
    /// would overwrite each other's settings.
    /// </summary>
    public class BLL_StandardAuthorInfo : BLL_OB<MD_StandardAuthorInfo, DAL_StandardAuthorInfo>
    {
        /// <summary>
        /// Receives the running row number (1-based), the total reported by the latest batch, and
        /// how many rows had been updated before the current one.
        /// </summary>
        public delegate void StandardProgressHandler(int cur, int max, int updateCnt);
        /// <summary>
        /// Standardizes AuthorName, Author_E and AuthorIntroduction with BookCommonProcess and
        /// issues an update only when at least one of them changed. progress is invoked on every
        /// row, so passing null throws on the first row.
        /// </summary>
        public void StandardAuthorInfo(StandardProgressHandler progress)
        {
            // Batches are driven by minAuthorID: it starts at 0 and each processed row sets it to
            // one past its own ID.
            MD.minAuthorID = 0;
            int cntTotal = 0;
            int cnt = 0;
            int cntUpdated = 0;

            while (true)
            {
                // Reset on every pass because the update step below leaves CmdType at 10.
                MD.CmdType = 9;

                DataSet ds = this.GetDataSet(MD);

                // Table 0 holds the total in its first cell. It is reread for each batch, so
                // progress always gets the latest figure.
                cntTotal = Convert.ToInt32(ds.Tables[0].Rows[0][0]);

                // This is the only exit: the second table comes back empty. The loop finishes only
                // if the batch query returns IDs at or above minAuthorID.
                if (ds.Tables[1].Rows.Count < 1) break;

                string inputText = "";

                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    cnt++;
                    // Reported before the row is processed, so updateCnt does not yet include the
                    // current row.
                    progress(cnt, cntTotal, cntUpdated);

                    MD.AuthorID = Convert.ToInt32(dr["AuthorID"]).ToString();

                    // Example: after AuthorID 57, minAuthorID becomes 58, so the last row of a
                    // batch sets where the next batch starts.
                    MD.minAuthorID = Convert.ToInt32(MD.AuthorID) + 1;

                    // Cleared for each row. Each changed column then appends an assignment ending
                    // in a comma, e.g. AuthorName='x',Author_E='y',
                    MD.UpdateSql = "";

                    inputText = BookCommonProcess.StandardAuthorName(dr["AuthorName"].ToString());
                    if (inputText != dr["AuthorName"].ToString())
                    {
                        // Single quotes are doubled because the value is placed inside a quoted
                        // SQL literal.
                        MD.UpdateSql += string.Format("AuthorName='{0}',", inputText.Replace("'", "''"));
                    }

                    inputText = BookCommonProcess.StandardAuthor_E(dr["Author_E"].ToString());
                    if (inputText != dr["Author_E"].ToString())
                    {
                        MD.UpdateSql += string.Format("Author_E='{0}',", inputText.Replace("'", "''"));
                    }

                    inputText = BookCommonProcess.StandardIntroduction(dr["AuthorIntroduction"].ToString());
                    if (inputText != dr["AuthorIntroduction"].ToString())
                    {
                        MD.UpdateSql += string.Format("AuthorIntroduction='{0}',", inputText.Replace("'", "''"));
                    }

                    // An empty UpdateSql means all three standardized values matched the stored
                    // ones, so nothing is written or counted.
                    if (!string.IsNullOrEmpty(MD.UpdateSql))
                    {
                        MD.CmdType = 10;
                        this.UpDate(MD);


                        cntUpdated++;
                    }
                }

                // Disposed before the next GetDataSet, so each batch's DataSet is released.
                ds.Dispose();
            }
        }
        #region 作者信息excel导入
        //定义导入列名称
        private List<string> Flds = "作者ID,作者名称,外文名,别名,国籍,出生地,民族,出生日期,逝世日期,职业,毕业院校,主要成就,代表作品,职务,作者简介,星座,信仰,血型,性别,作品风格,人物评价,链接,人物选择".ToLower().Split(',').ToList();
        /// <summary>
        /// 作者数据验证：主键不能为空
        /// </summary>
        /// <returns>作者ID为空的行号</returns>
        public List<int> ImportValidataNull()
        {
            string msg = string.Empty;
            IFileReader reader = ReaderSelector.SelectReader(MD.FilePath);
            // The reader uses this to recognize the header row: any row containing one of six
            // basic author column names.
            reader.CheckFieldValid = new HandlerCheckFieldValid(CheckHaveFieldNameRow);

            var fields = reader.GetFieldList(0);

            int RowIndex = 0;
            // Starts at 1 and is incremented before each check. The first data row is therefore
            // reported as 2, the next as 3, and numbering continues across all chunks.
            int rowcount = 1;
            var nullRow = new List<int>();
            // The callback receives a table of rows plus isOver. Row numbers keep accumulating in
            // rowcount from one call to the next.
            reader.ReadData(0, (dtRet, isOver) =>
            {
                // Spaces are stripped from column names, so a header typed as '作者 ID' still
                // matches the lookup below.
                foreach (DataColumn col in dtRet.Columns)
                    col.ColumnName = col.ColumnName.Replace(" ", "");
                foreach (DataRow dr in dtRet.Rows)
                {
                    rowcount++;
                    // A DBNull cell also gives an empty string here, so blank and missing IDs are
                    // both reported.
                    if (dr["作者ID"].ToString() == "")
                    {
                        nullRow.Add(rowcount);
                    }
                }
                RowIndex = RowIndex + dtRet.Rows.Count;
                // The chunk is emptied and disposed once counted; only the row numbers are kept.
                dtRet.Rows.Clear(); dtRet.Dispose();
                if (isOver)
                {
                    GC.Collect();
                }
                
            });
            return nullRow;
        }

        /// <summary>
        /// 导入作者基础信息类
        /// </summary>
        /// <returns>导入成功信息</returns>
        public string ImportAothorData()
        {
            string msg = string.Empty;

            try
            {
                IFileReader reader = ReaderSelector.SelectReader(MD.FilePath);
                reader.CheckFieldValid = new HandlerCheckFieldValid(CheckHaveFieldNameRow);

                // Header names containing 'column' in any letter case are dropped before
                // validation; e.g. headers A, B, Column1 leave two names.
                var fields = reader.GetFieldList(0).ToList().Where(o => !o.ToLower().Contains("column")).Select(o => o).ToList();

                // Any header set larger than the 23 names in Flds is rejected before the
                // missing-field check runs.
                if (fields.Count > Flds.Count)
                {
                    // This message is returned rather than thrown: validation failures reach the
                    // caller as strings, while read or write failures arrive as exceptions.
                    return msg = "请删除表格中多余的列,";
                }

                string missingFields="";
                // Every Flds name must be present. The message lists all missing names, separated
                // by commas.
                if (!CheckHaveFieldNameRowMsg(fields,out missingFields))
                {
                    return msg = "缺少字段：" + missingFields + "，请检查!";
                }
                // Counts the rows handed to Insert, summed across chunks for the success message.
                int RowIndex = 0;
                reader.ReadData(0, (dtRet, isOver) =>
                {
                    // Inner spaces are taken out of the names, as the field check does.
                    foreach (DataColumn col in dtRet.Columns)
                        col.ColumnName = col.ColumnName.Replace(" ", "");
                    foreach (DataRow filerow in dtRet.Rows)
                    {
                        // Rows whose author exists in the database are merged with the stored
                        // data. A new author is merged with an empty row, so its three lookup
                        // columns are mapped to IDs and its text is cut as a known one's.
                        string authorid = filerow["作者ID"].ToString();
                        DataTable dtDbData = new DataTable();
                        MD.CmdType = 14;
                        MD.AuthorID = authorid;
                        // DataAuthorNewContent reads the returned table by the same Chinese column
                        // names as the file, so the lookup result must expose those names.
                        dtDbData = GetDataTable(MD);
                        if (dtDbData.Rows.Count > 0)
                        {
                            DataAuthorNewContent(filerow, dtDbData);
                        }
                        else
                        {
                            // The added row is DBNull in every column, which ToString turns into
                            // an empty string, so every file value survives the merge.
                            dtDbData.Rows.Add(dtDbData.NewRow());
                            DataAuthorNewContent(filerow, dtDbData);
                        }
                    }
                    // The whole merged chunk goes to a single Insert with CmdType 15. This must
                    // happen before the rows are cleared below.
                    MD.CmdType = 15;
                    MD.AuthorUpdateDate = dtRet;
                    Insert(MD);
                    RowIndex = RowIndex + dtRet.Rows.Count;
                    dtRet.Rows.Clear(); dtRet.Dispose();

                    if (isOver)
                    {
                        GC.Collect();
                        // Set only on the final chunk. If the reader never reports isOver, msg
                        // stays empty and an empty string is returned.
                        msg = "导入成功,共导入【" + RowIndex + "】条";
                    }
                });
            }
            catch (Exception ex)
            {
                // The message is rebuilt and rethrown, so a failure never comes back as a return
                // value from this method.
                msg = "导入失败,详细信息：" + ex.Message;
                throw new Exception(msg);
            }
            
            return msg;
        }

        /// <summary>
        /// 对数据修改字符属性进行长度截取
        /// </summary>
        /// <param name="filerow">导入文件行</param>
        private void DataSubStringLenth(DataRow filerow)
        {
            // Limits by column: 100 for 作者名称, 外文名 and 别名. 50 for 出生地, 职业, 毕业院校, 主要成就, 职务, 信仰 and
            // 人物选择. 10 for 民族, the two dates and 血型. 300 for 代表作品. 150 for 作品风格, 人物评价 and 链接. 国籍,
            // 作者简介, 星座, 性别 and 作者ID are left untouched.
            if (!string.IsNullOrEmpty(filerow["作者名称"].ToString()))
            {
                // Example: a 120-character 作者名称 keeps its first 100 characters. Empty or DBNull
                // cells are skipped by the guard.
                filerow["作者名称"] = filerow["作者名称"].ToString().Length > 100 ? filerow["作者名称"].ToString().Substring(0, 100) : filerow["作者名称"];
            }
            if (!string.IsNullOrEmpty(filerow["外文名"].ToString()))
            {
                filerow["外文名"] = filerow["外文名"].ToString().Length > 100 ? filerow["外文名"].ToString().Substring(0, 100) : filerow["外文名"];
            }

            if (!string.IsNullOrEmpty(filerow["别名"].ToString()))
            {
                filerow["别名"] = filerow["别名"].ToString().Length > 100 ? filerow["别名"].ToString().Substring(0, 100) : filerow["别名"];
            }

            if (!string.IsNullOrEmpty(filerow["出生地"].ToString()))
            {
                filerow["出生地"] = filerow["出生地"].ToString().Length > 50 ? filerow["出生地"].ToString().Substring(0, 50) : filerow["出生地"];
            }

            if (!string.IsNullOrEmpty(filerow["民族"].ToString()))
            {
                filerow["民族"] = filerow["民族"].ToString().Length > 10 ? filerow["民族"].ToString().Substring(0, 10) : filerow["民族"];
            }

            if (!string.IsNullOrEmpty(filerow["出生日期"].ToString()))
            {
                // Dates are cut as text, so a value longer than 10 characters keeps only its first
                // 10.
                filerow["出生日期"] = filerow["出生日期"].ToString().Length > 10 ? filerow["出生日期"].ToString().Substring(0, 10) : filerow["出生日期"];
            }

            if (!string.IsNullOrEmpty(filerow["逝世日期"].ToString()))
            {
                filerow["逝世日期"] = filerow["逝世日期"].ToString().Length > 10 ? filerow["逝世日期"].ToString().Substring(0, 10) : filerow["逝世日期"];
            }

            if (!string.IsNullOrEmpty(filerow["职业"].ToString()))
            {
                filerow["职业"] = filerow["职业"].ToString().Length > 50 ? filerow["职业"].ToString().Substring(0, 50) : filerow["职业"];
            }

            if (!string.IsNullOrEmpty(filerow["毕业院校"].ToString()))
            {
                filerow["毕业院校"] = filerow["毕业院校"].ToString().Length > 50 ? filerow["毕业院校"].ToString().Substring(0, 50) : filerow["毕业院校"];
            }

            if (!string.IsNullOrEmpty(filerow["主要成就"].ToString()))
            {
                filerow["主要成就"] = filerow["主要成就"].ToString().Length > 50 ? filerow["主要成就"].ToString().Substring(0, 50) : filerow["主要成就"];
            }

            if (!string.IsNullOrEmpty(filerow["代表作品"].ToString()))
            {
                filerow["代表作品"] = filerow["代表作品"].ToString().Length > 300 ? filerow["代表作品"].ToString().Substring(0, 300) : filerow["代表作品"];
            }

            if (!string.IsNullOrEmpty(filerow["职务"].ToString()))
            {
                filerow["职务"] = filerow["职务"].ToString().Length > 50 ? filerow["职务"].ToString().Substring(0, 50) : filerow["职务"];
            }


            if (!string.IsNullOrEmpty(filerow["信仰"].ToString()))
            {
                filerow["信仰"] = filerow["信仰"].ToString().Length > 50 ? filerow["信仰"].ToString().Substring(0, 50) : filerow["信仰"];
            }

            if (!string.IsNullOrEmpty(filerow["血型"].ToString()))
            {
                filerow["血型"] = filerow["血型"].ToString().Length > 10 ? filerow["血型"].ToString().Substring(0, 10) : filerow["血型"];
            }

            if (!string.IsNullOrEmpty(filerow["作品风格"].ToString()))
            {
                filerow["作品风格"] = filerow["作品风格"].ToString().Length > 150 ? filerow["作品风格"].ToString().Substring(0, 150) : filerow["作品风格"];
            }

            if (!string.IsNullOrEmpty(filerow["人物评价"].ToString()))
            {
                filerow["人物评价"] = filerow["人物评价"].ToString().Length > 150 ? filerow["人物评价"].ToString().Substring(0, 150) : filerow["人物评价"];
            }

            if (!string.IsNullOrEmpty(filerow["链接"].ToString()))
            {
                filerow["链接"] = filerow["链接"].ToString().Length > 150 ? filerow["链接"].ToString().Substring(0, 150) : filerow["链接"];
            }

            if (!string.IsNullOrEmpty(filerow["人物选择"].ToString()))
            {
                filerow["人物选择"] = filerow["人物选择"].ToString().Length > 50 ? filerow["人物选择"].ToString().Substring(0, 50) : filerow["人物选择"];
            }
        }

        /// <summary>
        /// 对新数据进行入库判断
        /// </summary>
        /// <param name="filerow">导入文件中行数据</param>
        /// <param name="dbdata">数据库中作者数据行</param>
        private void DataAuthorNewContent(DataRow filerow, DataTable dbdata)
        {
            //对不为空的基础字段进行替换
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["作者名称"].ToString()))
            {
                // For most columns a non-empty stored value replaces the file's value; the file
                // value survives only where the stored one is empty.
                filerow["作者名称"] = dbdata.Rows[0]["作者名称"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["外文名"].ToString()))
            {
                filerow["外文名"] = dbdata.Rows[0]["外文名"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["别名"].ToString()))
            {
                filerow["别名"] = dbdata.Rows[0]["别名"].ToString();
            }
            // For 国籍, a stored value of 0 also counts as unset. The file text is then looked up by
            // Short_Cn in MD.Country, and an unmatched or empty name becomes 0.
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["国籍"].ToString()) && dbdata.Rows[0]["国籍"].ToString() != "0")
            {
                filerow["国籍"] = dbdata.Rows[0]["国籍"];
            }
            else
            {
                // MD.Country has to be loaded before importing. Doubling the quotes keeps a name
                // containing an apostrophe from breaking the Select filter expression.
                DataRow[] drCountry = MD.Country.Select("Short_Cn='" + filerow["国籍"].ToString().Replace("'", "''") + "'");
                filerow["国籍"] = drCountry.Length > 0 ? drCountry[0]["CountryID"] : 0;
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["出生地"].ToString()))
            {
                filerow["出生地"] = dbdata.Rows[0]["出生地"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["民族"].ToString()))
            {
                filerow["民族"] = dbdata.Rows[0]["民族"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["出生日期"].ToString()))
            {
                filerow["出生日期"] = dbdata.Rows[0]["出生日期"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["逝世日期"].ToString()))
            {
                filerow["逝世日期"] = dbdata.Rows[0]["逝世日期"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["职业"].ToString()))
            {
                filerow["职业"] = dbdata.Rows[0]["职业"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["毕业院校"].ToString()))
            {
                filerow["毕业院校"] = dbdata.Rows[0]["毕业院校"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["主要成就"].ToString()))
            {
                filerow["主要成就"] = dbdata.Rows[0]["主要成就"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["代表作品"].ToString()))
            {
                // 代表作品 reverses the usual rule: non-empty file text is kept, and the stored text
                // only fills a blank.
                if (filerow["代表作品"].ToString() == "")
                {
                    filerow["代表作品"] = dbdata.Rows[0]["代表作品"];
                }
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["职务"].ToString()))
            {
                filerow["职务"] = dbdata.Rows[0]["职务"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["作者简介"].ToString()))
            {
                if (filerow["作者简介"].ToString() == "")
                {
                    filerow["作者简介"] = dbdata.Rows[0]["作者简介"].ToString();
                }
                else
                {
                    // Neither length can be 0 here, because both empty cases were handled above.
                    // Example: stored 200 and file 100 gives adiff 100*0.01/200*0.01 = 0.00005.
                    // Stored 100 and file 200 gives 1/2 = 0.5. Stored 100 and file 104 gives about
                    // 0.038.
                    int dbLenth = dbdata.Rows[0]["作者简介"].ToString().Length;
                    int fileLenth = filerow["作者简介"].ToString().Length;
                    var adiff = (dbLenth - fileLenth > 0) ? Math.Abs(dbLenth - fileLenth) * 0.01 / dbLenth * 0.01 : Math.Abs(dbLenth - fileLenth) * 0.01 / (fileLenth * 0.01);
                    // At or below 0.05 the stored text is kept. This covers equal lengths (adiff
                    // 0) and every case where the stored text is longer.
                    if (adiff <= 0.05)
                    {
                        filerow["作者简介"] = dbdata.Rows[0]["作者简介"];
                    }
                    else
                    {
                        // Past the threshold the longer text wins; e.g. file 200 against stored
                        // 100 keeps the file text.
                        filerow["作者简介"] = fileLenth < dbLenth ? dbdata.Rows[0]["作者简介"] : filerow["作者简介"];
                    }
                    
                    
                }
            }
            // 星座 and 性别 follow the 国籍 rule, except that an empty file value stays empty instead of
            // becoming 0. Unmatched text still becomes 0.
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["星座"].ToString()) && dbdata.Rows[0]["星座"].ToString() != "0")
            {
                filerow["星座"] = dbdata.Rows[0]["星座"];
            }
            else
            {
                if (filerow["星座"].ToString() != "")
                {
                    // Matched on the Constellation column of MD.Constellation, giving
                    // ConstellationID.
                    DataRow[] dr = MD.Constellation.Select("Constellation='" + filerow["星座"].ToString().Replace("'", "''") + "'");
                    filerow["星座"] = dr.Length > 0 ? dr[0]["ConstellationID"] : 0;
                }
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["信仰"].ToString()))
            {
                filerow["信仰"] = dbdata.Rows[0]["信仰"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["血型"].ToString()))
            {
                filerow["血型"] = dbdata.Rows[0]["血型"].ToString();
            }

            if (!string.IsNullOrEmpty(dbdata.Rows[0]["性别"].ToString()) && dbdata.Rows[0]["性别"].ToString() != "0")
            {
                filerow["性别"] = dbdata.Rows[0]["性别"].ToString();
            }
            else
            {
                if (filerow["性别"].ToString() != "")
                {
                    // Matched on GenderName in MD.GenderData, giving its Gender value.
                    DataRow[] dr = MD.GenderData.Select("GenderName='" + filerow["性别"].ToString().Replace("'", "''") + "'");
                    filerow["性别"] = dr.Length > 0 ? dr[0]["Gender"] : 0;
                }
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["作品风格"].ToString()))
            {
                filerow["作品风格"] = dbdata.Rows[0]["作品风格"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["人物评价"].ToString()))
            {
                filerow["人物评价"] = dbdata.Rows[0]["人物评价"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["链接"].ToString()))
            {
                filerow["链接"] = dbdata.Rows[0]["链接"].ToString();
            }
            if (!string.IsNullOrEmpty(dbdata.Rows[0]["人物选择"].ToString()))
            {
                filerow["人物选择"] = dbdata.Rows[0]["人物选择"].ToString();
            }

            // Truncation runs last, so stored values copied in above are cut to the same limits as
            // file text.
            DataSubStringLenth(filerow);
        }

        /// <summary>
        /// 判断是否能包括作者信息的简单字段
        /// </summary>
        /// <param name="fields">excel列名</param>
        /// <returns>是否包含作者简单信息（作者ID,作者名称,外文名,别名,国籍,出生地）中的任一字段</returns>
        public bool CheckHaveFieldNameRow(List<string> fields)
        {
            bool result = false;
            // Only six basic names are checked, and a single match is enough. Names are trimmed
            // and lowercased, but inner spaces are kept, unlike in the full check below.
            foreach (var fld in "作者ID,作者名称,外文名,别名,国籍,出生地".ToLower().Split(',').ToList())
            {
                if (fields.Exists(a => a.ToLower().Trim() == fld))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 检查表头字段是否存在,并返回缺失字段
        /// </summary>
        /// <param name="fields">excel列</param>
        /// <param name="missingFields">缺失列</param>
        /// <returns>是否包含全部列</returns>
        public bool CheckHaveFieldNameRowMsg(List<string> fields,out string missingFields)
        {
            missingFields = "";
            bool result = true;
            foreach (var fld in Flds)
            {
                // Inner spaces are removed to match the column renaming done while reading.
                // Example: headers lacking 血型 and 链接 give missingFields '血型,链接' after the trailing
                // comma is trimmed.
                if (!fields.Exists(a => a.ToLower().Trim().Replace(" ", "") == fld))
                {
                    missingFields = missingFields + fld + ",";
                    result = false;
                    continue;
                }
            }
            missingFields = missingFields.Trim(',');
            return result;
        }
        #endregion

        #region 程序导入作者图片
        /// <summary>
        /// 导入作者头像及上传作者头像
        /// </summary>
        /// <param name="imagePath">作者头像本地路径</param>
        /// <param name="message">当前进度日志信息</param>
        /// <returns>头像上传失败详细信息</returns>
        public string ImportAuthorImage(string imagePath,out string message)
        {
            StringBuilder strMessage = new StringBuilder();
            // Only the top folder is scanned. A file qualifies when its lowercased name ends in
            // png, bmp, jpeg or jpg.
            List<string> authorimages = Directory.GetFiles(imagePath, "*.*").Where(file => file.ToLower().EndsWith("png") || file.ToLower().EndsWith("bmp") || file.ToLower().EndsWith("jpeg") || file.ToLower().EndsWith("jpg")).ToList();
            message = "所选文件夹路径：" + imagePath + "\r\n共扫描到 " + authorimages.Count + " 个图片";
            Dictionary<string, string> errorInfo = new Dictionary<string, string>();
            if (authorimages.Count > 0)
            {
                foreach (string file in authorimages)
                {
                    string authorimage = Path.GetFileName(file);
                    // The ID is the name up to the first dot, then up to the first underscore;
                    // e.g. '1024_front.jpg' gives '1024'. The text is trimmed before parsing.
                    string idText = authorimage.Split('.')[0].Split('_')[0];
                    int authorID = -1;
                    if (int.TryParse(idText.Trim(), out authorID))
                    {
                        BLL_AuthorImage bll_author = new BLL_AuthorImage();
                        MD.AuthorID = authorID.ToString();
                        MD.CmdType = 14;
                        // CmdType 14 with AuthorID looks up the author, as in the file import. The
                        // ImageCount column then decides whether to upload.
                        DataTable dt = GetDataTable(MD);
                        if (dt.Rows.Count > 0)
                        {
                            try
                            {
                                // An upload is attempted only when ImageCount is 0. An author with
                                // images is skipped without an errorInfo entry, so it counts as a
                                // success below.
                                if (Convert.ToInt32(dt.Rows[0]["ImageCount"]) == 0 && !bll_author.UploadImage(authorID, file))
                                {
                                    errorInfo.Add(authorimage, " 上传失败.");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A throw from UploadImage or from converting ImageCount is
                                // recorded for that file, and the remaining files still run.
                                errorInfo.Add(authorimage, " 上传失败,上传过程中出现错误,详细信息:"+ex.Message);
                            }
                        }
                        else
                        {
                            errorInfo.Add(authorimage, " 数据库中作者ID不存在.");
                        }
                    }
                    else
                    {
                        errorInfo.Add(authorimage, " 作者图片命名有误,请查看图片命名作者ID是否正确");
                    }
                }
            }
            // Successes are derived as scanned minus failures; e.g. 10 images with 3 errors report
            // 7.
            message = message + ",上传成功 "+(authorimages.Count-errorInfo.Count)+" 个图片" ;
            if (errorInfo.Count > 0)
            {
                message = message + " 上传失败"+ errorInfo.Count +"个图片.\r\n\t详细信息：\r\n\t";
                foreach (var item in errorInfo)
                {
                    strMessage.Append(item.Key + ":" + item.Value + "\r\n\t");
                }
            }
            // The summary goes out through message. The return value holds only the failure lines
            // and is empty when there were none.
            return strMessage.ToString();
        }
        #endregion

        #region 作者生平
        /// <summary>
        /// 根据知识点ID查找子知识点
        /// </summary>
        /// <param name="SupMarkID">知识点ID</param>
        /// <returns>子知识点表</returns>
        public DataTable GetSubMarkInfo(int SupMarkID)
        {
            // Only SupMarkID and CmdType change; other MD fields keep whatever earlier calls left.
            MD.SupMarkID = SupMarkID;
            MD.CmdType = 16;
            return GetDataTable(MD);
        }
        #endregion
        #region 作者信息操作

        /// <summary>
        /// 修改作者基础信息审核验证作者ID是否合法
        /// </summary>
        /// <param name="authorid">修改作者ID</param>
        /// <param name="trueid">修改真实ID</param>
        /// <returns>是否验证通过</returns>
        public bool IsLogicalAuthorTrueID(string authorid, string trueid)
        {
            MD.AuthorID = authorid;
            MD.TrueID = trueid;
            MD.CmdType = 19;
            // Passes only when Scalar returns null for the AuthorID and TrueID set just above.
            return this.Scalar() == null;
        }

        /// <summary>
        /// 判断输入作者ID是否存在
        /// </summary>
        /// <param name="trueid">输入作者ID</param>
        /// <returns>是否存在</returns>
        public bool ExistsAuthorID(int trueid)
        {
            // A negative ID returns true without a query, so callers see it as already existing.
            if (trueid < 0)
            {
                return true;
            }
            MD.TrueID = trueid.ToString();
            MD.CmdType = 20;
            // Any non-null scalar counts as existing.
            return this.Scalar() != null;
        }
        #endregion
    }
}

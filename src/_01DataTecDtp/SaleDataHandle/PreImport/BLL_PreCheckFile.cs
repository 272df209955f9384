/*
 * Checks a list of sales data files against the field configuration of a sales room group before
 * they are imported. CheckFile runs the checks in order. Unsupported types and unreadable files
 * stop it at once, while the .xls row-limit and configuration checks can each add one error, so it
 * returns at most two. CheckTryOpenFile loads the configuration DataSet and records each file's
 * field names. CheckConfig reads both of these, so it must follow CheckTryOpenFile for the same
 * file list. The configuration tables are used by position: table 1 holds the HasTitle settings
 * row, and the row count of table 0 is the number of required fields that tables 2 and 3 and each
 * file must cover.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.SELECTOR;
using OBSystem2014.Core.Entity;
using OBDAL._01DataTecDtp.SaleDataHandle;
using OBModel;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport
{
    /// <summary>
    /// A result whose ErrorType is still 正常 means the check passed, and callers test only that
    /// value.
    /// </summary>
    public class CheckErrorDetail
    {
        public CheckErrorDetail()
        {
            ErrorType = PreCheckErrorType.正常;
            FileName = "";
            ErrorMessage = "";
        }
        public PreCheckErrorType ErrorType { get; set; }
        public string FileName { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class BLL_PreCheckFile : BLL_OB<OBModel._01DataTecDtp.SaleDataHandle.MD_PreCheckFile, DAL_PreCheckFile>
    {
        /// <summary>
        /// File names map to the field names read from each file. The map is rebuilt by every
        /// CheckTryOpenFile call, and a file listed twice makes Add throw.
        /// </summary>
        Dictionary<string, List<string>> File_Fields = new Dictionary<string, List<string>>();

        private DataSet DsConfig;

        /// <summary>
        /// SysDataType is set on MD before any command is sent.
        /// </summary>
        public BLL_PreCheckFile(ESysDataType sysdatatype)
        {
            MD.SysDataType = sysdatatype;
        }

        /// <summary>
        /// When true, CheckXls65536 passes without opening any file.
        /// </summary>
        public bool IsCheckBeforePreImport { get; set; }

        /// <summary>
        /// An empty list means every check passed.
        /// </summary>
        public List<CheckErrorDetail> CheckFile(int GroupID, List<string> fileList)
        {
            List<CheckErrorDetail> checkErrorList = new List<CheckErrorDetail>();

            // The first two checks stop at once, because the later checks open the files and need
            // the field names recorded by CheckTryOpenFile.
            CheckErrorDetail checkError = CheckFileTypeIsSupport(fileList);
            if (checkError.ErrorType != PreCheckErrorType.正常)
            {
                checkErrorList.Add(checkError);
                return checkErrorList;
            }

            checkError = CheckTryOpenFile(GroupID, fileList);
            if (checkError.ErrorType != PreCheckErrorType.正常)
            {
                checkErrorList.Add(checkError);
                return checkErrorList;
            }

            checkError = CheckXls65536(fileList);
            if (checkError.ErrorType != PreCheckErrorType.正常)
            {
                checkErrorList.Add(checkError);
            }

            checkError = CheckConfig(GroupID, fileList);
            if (checkError.ErrorType != PreCheckErrorType.正常)
            {
                checkErrorList.Add(checkError);
            }

            return checkErrorList;
        }

        /// <summary>
        /// The tests use EndsWith on the lowercased extension, so ".accdb" passes through "db",
        /// while a file with no extension fails. An empty list passes.
        /// </summary>
        public CheckErrorDetail CheckFileTypeIsSupport(List<string> fileList)
        {
            CheckErrorDetail checkError = new CheckErrorDetail();

            foreach (string file in fileList)
            {
                string Extension = Path.GetExtension(file).ToLower();

                if (!Extension.EndsWith("txt")
                    && !Extension.EndsWith("xls")
                    && !Extension.EndsWith("xlsx")
                    && !Extension.EndsWith("csv")
                    && !Extension.EndsWith("mdb")
                    && !Extension.EndsWith("db")
                    && !Extension.EndsWith("dbf"))
                {
                    checkError.ErrorType = PreCheckErrorType.文件类型不支持;
                    checkError.FileName = file;
                    break;
                }
            }

            return checkError;
        }

        /// <summary>
        /// A file without an extension leaves firstExtension empty, so the next file's extension
        /// becomes the reference. FileName is not set on failure.
        /// </summary>
        public CheckErrorDetail CheckFileTypeIsTheSame(List<string> fileList)
        {
            CheckErrorDetail checkError = new CheckErrorDetail();

            string firstExtension = "";
            foreach (string file in fileList)
            {
                if (String.IsNullOrEmpty(firstExtension))
                {
                    firstExtension = Path.GetExtension(file).ToLower();
                }
                else if (firstExtension != Path.GetExtension(file).ToLower())
                {
                    checkError.ErrorType = PreCheckErrorType.文件类型不一致;
                    break;
                }
            }

            return checkError;
        }

        public CheckErrorDetail CheckTryOpenFile(int GroupID, List<string> fileList)
        {
            CheckErrorDetail checkError = new CheckErrorDetail();

            File_Fields = new Dictionary<string, List<string>>();

            MD.SalesRoomGroupID = GroupID;
            MD.CmdType = 1;
            // Command 1 loads the configuration that CheckConfig later reads from DsConfig.
            DsConfig = GetDataSet(MD);

            if (DsConfig.Tables[0].Rows.Count < 1 ||
                DsConfig.Tables[1].Rows.Count < 1)
            {
                checkError.ErrorType = PreCheckErrorType.配置信息异常;
                checkError.ErrorMessage += "找不到配置信息;";
                return checkError;
            }

            bool HasTitle = System.Convert.ToBoolean(DsConfig.Tables[1].Rows[0]["HasTitle"]);
            // Only the first file's extension decides whether database rules force HasTitle on for
            // the whole list.
            string Extension = Path.GetExtension(fileList[0]).ToLower();
            if (Extension == ".db" || Extension == ".mdb" || Extension == ".accdb" || Extension == ".dbf")
            {
                HasTitle = true;
            }

            foreach (string file in fileList)
            {
                checkError.FileName = file;
                List<string> feildNameCollection = null;
                string errinfo = "";
                if (HasTitle)
                {
                    feildNameCollection = GetFileFeildList(file, System.Convert.ToBoolean(DsConfig.Tables[1].Rows[0]["HeaderRowIndexNotSure"]), out errinfo);
                }
                else
                {
                    // Without a title row, the reader is still asked for column names with header
                    // detection on. CheckConfig then compares only their count.
                    feildNameCollection = GetFileFeildList(file, true, out errinfo);
                }

                // A null result means the reader threw and errinfo holds its message. An empty
                // list reports an empty message.
                if (feildNameCollection == null || feildNameCollection.Count < 1)
                {
                    checkError.ErrorType = PreCheckErrorType.文件解析异常;
                    checkError.ErrorMessage = errinfo;
                    return checkError;
                }
                // A file with, for example, only 3 columns is rejected even if it opened without
                // error.
                if (feildNameCollection.Count < 4)
                {
                    checkError.ErrorType = PreCheckErrorType.文件解析异常;
                    checkError.ErrorMessage = "检测到文件列数不足或字段解析错误！";
                    return checkError;
                }

                File_Fields.Add(file, feildNameCollection);
            }

            return checkError;
        }

        public CheckErrorDetail CheckConfig(int GroupID, List<string> fileList)
        {
            CheckErrorDetail checkError = new CheckErrorDetail();

            // This guard repeats CheckTryOpenFile's guard, but DsConfig must already have been
            // loaded by that method.
            if (DsConfig.Tables[0].Rows.Count < 1 ||
                DsConfig.Tables[1].Rows.Count < 1)
            {
                checkError.ErrorType = PreCheckErrorType.配置信息异常;
                checkError.ErrorMessage += "找不到配置信息;";
                return checkError;
            }

            bool HasTitle = System.Convert.ToBoolean(DsConfig.Tables[1].Rows[0]["HasTitle"]);
            string Extension = Path.GetExtension(fileList[0]).ToLower();
            if (Extension == ".db" || Extension == ".mdb" || Extension == ".accdb" || Extension == ".dbf")
            {
                HasTitle = true;
            }

            if (HasTitle)
            {
                foreach (string file in fileList)
                {
                    checkError.FileName = file;
                    // Throws KeyNotFoundException for a file that CheckTryOpenFile did not record.
                    List<string> fields = File_Fields[file];

                    //检测出新的不识别的字段名称    
                    bool hasNewField = false;
                    foreach (string s in fields)
                    {
                        //跳过无标题列(column0,column1...)
                        if (s.ToLower().Contains("column"))
                        {
                            continue;
                        }
                        // Command 7 is sent for each named field. Insert is evaluated before the
                        // || check, so every field reaches Insert even after a new field was
                        // found. The method then returns after this file.
                        MD.FieldName_File = s;
                        MD.CmdType = 7;
                        hasNewField = Insert(MD) > 0 || hasNewField;
                    }
                    if (hasNewField)
                    {
                        checkError.ErrorType = PreCheckErrorType.配置信息异常;
                        checkError.ErrorMessage += "发现新的不识别的字段";
                        return checkError;
                    }
                }

                //字段不足
                if (DsConfig.Tables[2].Rows.Count < DsConfig.Tables[0].Rows.Count)
                {
                    // Runs once, after every file has passed the new-field scan.
                    checkError.ErrorType = PreCheckErrorType.配置信息异常;
                    checkError.ErrorMessage += "必备字段配置不全";
                    return checkError;
                }
            }
            else //字段没标题,只能检测列数是否与配置要求的一致
            {
                // Without titles, the number of rows in table 3 must reach the required-field
                // count.
                if (DsConfig.Tables[3].Rows.Count < DsConfig.Tables[0].Rows.Count)
                {
                    checkError.ErrorType = PreCheckErrorType.配置信息异常;
                    checkError.ErrorMessage += "必备字段配置不全";
                    return checkError;
                }
            }

            //字段匹配
            foreach (string file in fileList)
            {
                checkError.FileName = file;

                List<string> fields = File_Fields[file];
                if (HasTitle)
                {
                    string extension = Path.GetExtension(file).ToLower();
                    // Database files are not checked for placeholder names. Only text and
                    // spreadsheet files can lack a real header row.
                    if (extension.EndsWith("txt") || extension.EndsWith("xls") || extension.EndsWith("xlsx") || extension.EndsWith("csv"))
                    {
                        bool titleExist = false;
                        foreach (string s in fields)
                        {
                            // Any name containing "column" in any case counts as a placeholder,
                            // for example "Column3" or "BookColumn".
                            if (s.ToLower().Contains("column"))
                                continue;
                            else
                            {
                                titleExist = true;
                                break;
                            }
                        }
                        if (titleExist == false)
                        {
                            checkError.ErrorType = PreCheckErrorType.配置信息异常;
                            checkError.ErrorMessage += "配置有标题，但找不到标题行";
                            return checkError;
                        }
                    }

                    int essentialCount = 0;
                    foreach (string s in fields)
                    {
                        // Single quotes are doubled for the DataTable.Select filter, so O'Brien
                        // becomes 'O''Brien'. A matching name that appears twice in the file is
                        // counted twice.
                        DataRow[] result = DsConfig.Tables[2].Select("FieldName_File='" + s.Replace("'", "''") + "' AND IsEssentail=1");
                        if (result.Length != 0)
                        {
                            essentialCount++;
                        }
                    }
                    // With 5 required fields, a file that matches at least 5 essential names
                    // passes and the next file is checked.
                    if (essentialCount >= DsConfig.Tables[0].Rows.Count)
                    {
                        continue;
                    }
                    else
                    {
                        checkError.ErrorType = PreCheckErrorType.配置信息异常;
                        checkError.ErrorMessage += "文件中缺少必备字段或字段对应配置有误";
                        return checkError;
                    }
                }
                else //无标题，检测列数是否与配置一致
                {
                    // A file with fewer columns than table 3 has rows fails, while extra columns
                    // are allowed.
                    if (fields.Count < DsConfig.Tables[3].Rows.Count)
                    {
                        checkError.ErrorType = PreCheckErrorType.配置信息异常;
                        checkError.ErrorMessage += "文件列数和配置不符";
                        return checkError;
                    }
                }
            }

            return checkError;
        }

        public CheckErrorDetail CheckXls65536(List<string> fileList)
        {
            CheckErrorDetail checkError = new CheckErrorDetail();

            // With IsCheckBeforePreImport set, no .xls file is opened here.
            if (IsCheckBeforePreImport)
            {
                return checkError;
            }

            foreach (string fn in fileList)
            {
                string extension = Path.GetExtension(fn).ToLower();
                // "xlsx" does not end with "xls", so only .xls files are counted.
                if (extension.EndsWith("xls"))
                {
                    IFileReader reader = ReaderSelector.SelectReader(fn);
                    int rownum = reader.GetTableRowCount(0);
                    // A first sheet with 65535 or 65536 rows sits at the .xls format's 65,536-row
                    // limit. The first such file ends the scan.
                    if (rownum >= 65535 && rownum <= 65536)
                    {
                        checkError.ErrorType = PreCheckErrorType.XLS文件达到最大行数;
                        System.GC.Collect();
                        break;
                    }
                }
            }

            return checkError;
        }

        private List<string> GetFileFeildList(string fileName, bool HeaderRowIndexNotSure, out string errinfo)
        {
            errinfo = "";
            // Only the first sheet or table of the file is read. An exception becomes a null
            // result with its message in errinfo, and GC.Collect runs on both paths.
            IFileReader reader = ReaderSelector.SelectReader(fileName);
            if (HeaderRowIndexNotSure)
            {
                // The check delegate lets the reader look for the header row instead of assuming
                // it is the first row.
                reader.CheckFieldValid = BLL_GlbFunc.CheckHaveFieldNameRow;
            }
            List<string> feildNameCollection = new List<string>();
            try
            {
                feildNameCollection = reader.GetFieldList(0); //指出文件名，返回文件第一个Sheet的所有列名
            }
            catch (Exception ex)
            {
                errinfo = ex.Message;
                return null;
            }
            finally
            {
                GC.Collect();
            }

            return feildNameCollection;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace OBModel
{
    /// <summary>
    /// Pre-entry of a supplier's book-data files: the task (sysId of supplier supId), its state and
    /// counts as the DAL reads them back, the columns submitted, and the file being entered.
    /// </summary>
    public class MD_DataPreEnter : MD_OB
    {
        public int supId { get; set; }
        public int sysId { get; set; }
        /// <summary>The task's StatusID (FileCommit_Task: 20 committed, 100 files downloaded, 600 pre-entered …), set by Scalar 2.</summary>
        public int sysIdState { get; set; }
        /// <summary>The number of titles entered, set by Scalar 2.</summary>
        public int breed { get; set; }
        public int fieldNum { get; set; }
        /// <summary>The IDs of the OB fields a file carries, "3,7,12".</summary>
        public string fieldIds { get; set; }
        public string userId { get; set; }
        public FileDetailInfo fileDetail { get; set; }

        /// <summary>One OB field configured for pre-entry.</summary>
        public class OB_FieldSet
        {
            public string fieldName_Cn { get; set; }
            public string fieldName_En { get; set; }
            public int field_Type { get; set; }
        }

        /// <summary>One column of a pre-entered file's header.</summary>
        public class HeaderInfo
        {
            public HeaderInfo()
            {
            }

            /// <summary>A header as the file names it, not (yet) mapped to a field: ErrCode and Field_Type -1.</summary>
            public HeaderInfo(string headerText)
            {
                Field_Cn = headerText;
                ErrCode = -1;
                ErrCodeDesc = -1;
                Field_Type = -1;
                IsSpace = true;
            }

            public string Field_Cn { get; set; }
            public string Field_En { get; set; }
            /// <summary>0 text, 1 integer, 2 decimal; -1 not mapped.</summary>
            public int Field_Type { get; set; }
            public int IsOption { get; set; }
            /// <summary>The field type where the column's values pass; -1 not mapped, -2 too long, -3 wrong number or price, -4 wrong ISBN.</summary>
            public int ErrCode { get; set; }
            /// <summary>The error code the column shows: the last error a row left on it.</summary>
            public int ErrCodeDesc { get; set; }
            /// <summary>The longest value in bytes; 0 no limit.</summary>
            public int Field_Len { get; set; }
            /// <summary>No row has a value in this column.</summary>
            public bool IsSpace { get; set; }

            public static Type getTypeByField(int fieldType)
            {
                switch (fieldType)
                {
                    case 1:
                        return typeof(int);
                    case 2:
                        return typeof(double);
                }
                return typeof(string);
            }
        }

        /// <summary>A row of a file (0 = the first row below the header) and the columns that failed or matched a delete rule.</summary>
        public class RowInfo
        {
            public RowInfo(int rowIndex, List<int> cols)
            {
                RowIndex = rowIndex;
                ErrCols = cols;
            }

            public int RowIndex { get; set; }
            public List<int> ErrCols { get; set; }
        }

        /// <summary>
        /// A supplier's file as downloaded for pre-entry, "{supId}[FileId]_{bookdate}_{sysId}.{ext}"
        /// (3A_20240105_9.xls), and what its loading found.
        /// </summary>
        public class FileDetailInfo
        {
            public FileDetailInfo(string file)
            {
                FileName = file;
                string[] info = GetFileInfo(file);
                SupId = Convert.ToInt32(info[0]);
                SysId = Convert.ToInt32(info[2]);
                Headers = new List<HeaderInfo>();
                ColsEmpty = new List<HeaderInfo>();
                Dt_ExcelDetail = new DataTable();
                ErrRows = new List<RowInfo>();
                FilterRows = new List<RowInfo>();
            }

            /// <summary>supId, bookdate and sysId from the file's name (the FileId letters after the supId left out).</summary>
            public static string[] GetFileInfo(string file)
            {
                string[] parts = Path.GetFileNameWithoutExtension(file).Split('_');
                if (parts.Length < 3)
                    throw new Exception("文件名格式不正确：" + Path.GetFileName(file));
                return new string[] { parts[0].TrimEnd("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray()), parts[1], parts[2] };
            }

            public string FileName { get; set; }
            /// <summary>The pre-analysed copy that is read instead of the file; "" none.</summary>
            public string TempFileName { get; set; }
            public int SupId { get; set; }
            public int SysId { get; set; }
            /// <summary>1 the file could not be loaded (ErrString says why).</summary>
            public int ErrCode { get; set; }
            public string ErrString { get; set; }
            /// <summary>Header cells that name no configured field.</summary>
            public int UnDefineColCount { get; set; }
            public List<HeaderInfo> Headers { get; set; }
            /// <summary>Columns dropped because no row has a value in them.</summary>
            public List<HeaderInfo> ColsEmpty { get; set; }
            /// <summary>The checked rows, a column for each header (named Field_Cn).</summary>
            public DataTable Dt_ExcelDetail { get; set; }
            public List<RowInfo> ErrRows { get; set; }
            /// <summary>Rows a delete rule matched.</summary>
            public List<RowInfo> FilterRows { get; set; }

            /// <summary>After a row: the error each check left on a header becomes what the column shows, and the header is ready for the next row.</summary>
            public void UpErrCode()
            {
                foreach (HeaderInfo h in Headers)
                {
                    if (h.ErrCode < -1)
                    {
                        h.ErrCodeDesc = h.ErrCode;
                        h.ErrCode = h.Field_Type;
                    }
                }
            }
        }
    }
}

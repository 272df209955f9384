using System.Collections.Generic;

namespace OBModel
{
    /// <summary>A bookstore group's submission of sales, weekly or on-sale files for a sale date: its sales rooms (data packages), files, status and logs.</summary>
    public class MD_DataUrgeQry : MD_OB
    {
        /// <summary>The sales rooms of the submission.</summary>
        public List<int> SalesRoomIDs { get; set; }
        /// <summary>The files are the group's (true) or one sales room's (false).</summary>
        public bool IsGroupSubmit { get; set; }
        public string SalesRoomID { get; set; }
        public string SaleDate { get; set; }
        public string GroupID { get; set; }
        /// <summary>1 files matched by name, 2 by a field's value inside them.</summary>
        public int GroupTypeID { get; set; }
        /// <summary>The submission; set by the first Insert of its file information.</summary>
        public int sysId { get; set; }
        public ESysDataType SysDataType { get; set; }
        public string ProphaseRemark { get; set; }
        /// <summary>The sales room's files, each followed by ";".</summary>
        public string FileName { get; set; }
        public string FileExt { get; set; }
        public string FileByte { get; set; }
        public string FileNum { get; set; }
        /// <summary>For example "3.0000(MB)".</summary>
        public string FileSize { get; set; }
        /// <summary>The record count of the sales room's files.</summary>
        public string Breed { get; set; }
        /// <summary>The uploaded file's number ("005").</summary>
        public string FileID { get; set; }
        /// <summary>The sales room the uploaded file is of, 0 where it is shared by the group's rooms.</summary>
        public string FileSalesRoomID { get; set; }
        public string SourceFileName { get; set; }
        /// <summary>"20" submitted, "999" failed.</summary>
        public string TaskStatusID { get; set; }
        public string DataRemark { get; set; }
        public string LogUserID { get; set; }
        public string LogContent { get; set; }
    }
}

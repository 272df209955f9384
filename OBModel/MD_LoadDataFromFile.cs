using System.Collections.Generic;

namespace OBModel
{
    /// <summary>The bulk update of book records from a file: the book of the row and its values.</summary>
    public class MD_LoadDataFromFile : MD_OB
    {
        public int bookId { get; set; }
        /// <summary>1 where the title holds a role keyword of the credit written.</summary>
        public int NewRoleFlag { get; set; }
        /// <summary>The task the rows are written under.</summary>
        public int sysId { get; set; }
        public int supId { get; set; }
        /// <summary>Write NewRoleFlag as the book's AuthorRoleFlag along with its credit.</summary>
        public bool SetRoleFalg2 { get; set; }
        public List<HeaderData> rowData { get; set; }
    }

    /// <summary>How a file's value is written: only where the book has none, or over it.</summary>
    public enum UType { 补项, 替换 }

    /// <summary>A column of the file that maps to a book field, and the value of the current row.</summary>
    public class HeaderData
    {
        public string mFieldName_Cn;
        public string mFieldName_En;
        /// <summary>Field_Type followed by Field_MakeUp ("1…": a number; "00": the name of an id field).</summary>
        public string mFieldType;
        public object mFieldValue;
        public int mFieldIndex;
        public bool IsSelect;
        public UType mUType;

        public HeaderData(string fieldName_Cn, string fieldName_En, string fieldType, int fieldIndex)
        {
            mFieldName_Cn = fieldName_Cn;
            mFieldName_En = fieldName_En;
            mFieldType = fieldType;
            mFieldIndex = fieldIndex;
        }
    }
}

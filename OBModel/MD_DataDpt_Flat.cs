namespace OBModel
{
    /// <summary>A supplier's data task as the data department handles it.</summary>
    public class MD_DataDpt_Flat : MD_OB
    {
        /// <summary>The suppliers' remarks.</summary>
        public const int Dt_Sup_Remark = 2;
        /// <summary>Sets the task's state (stateId).</summary>
        public const int Del_BySysId = 3;
        /// <summary>The task's files.</summary>
        public const int Dt_Files_Qry = 4;
        /// <summary>The task's files are downloaded.</summary>
        public const int Up_FileState = 5;

        public int sysId { get; set; }
        public int supId { get; set; }
        public int stateId { get; set; }
        public string userId { get; set; }
        /// <summary>The number of the supplier's tasks of this sysId (GetModel).</summary>
        public int supCommitCount { get; set; }
    }
}

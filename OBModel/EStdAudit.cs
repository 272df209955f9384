namespace OBModel
{
    /// <summary>The audit state of a new-book record: initial, sent back, found wrong, left waiting, passed.</summary>
    public enum EStdAudit { seInit = 0, seReturn = 1, seWrongValue = 2, seWaitValue = 3, seOKValue = 4 }
}

namespace OBModel.DataEnter
{
    /// <summary>The commands a model's CmdType takes (cast to int).</summary>
    public enum MD_Cmd { Insert = 1, InsertInto, Update, Delete, SelectBy, UpDateBy }
}

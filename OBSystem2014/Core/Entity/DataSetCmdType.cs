namespace OBSystem2014.Core.Entity
{
    /// <summary>Commands a BLL sends through GetDataSet/UpDate (values of MD_OB.CmdType).</summary>
    public static class DataSetCmdType
    {
        public const int DataSetToEntity = 1;
        public const int UpDate = 2;
    }
}

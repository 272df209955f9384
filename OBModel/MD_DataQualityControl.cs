/*
 * Adds a system ID held as text and an ESysDataType sales, weekly-sales or stock kind.
 */
namespace OBModel
{
    public class MD_DataQualityControl : MD_OB
    {
        public string SysID { get; set; }
        public ESysDataType SysDataType { get; set; }
    }
}

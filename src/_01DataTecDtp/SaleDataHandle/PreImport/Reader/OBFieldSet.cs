/*
 * One column mapping: target name, source name, and the column's position.
 */
namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    public class OBFieldSet 
    {
        public string FieldOB; //OB字段名
        public string FieldSale; //数据源字段名
        public int SortID; //排序id
    }
}

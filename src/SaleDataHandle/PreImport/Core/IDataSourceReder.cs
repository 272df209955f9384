/*
 * Declares a file reader that is initialised from an IDataEngine, can filter out given values of a
 * named field, reads a file, checks file extensions, and reports raw and filtered row counts.
 */
using System.Data.SqlClient;
using System.Collections.Generic;

namespace PELTEZO.SaleDataHandle.PreImport.Core
{
    /// <summary>
    /// PreImportFactory.DataSourceReader(IUIDataProcessing ui)方法中的对象类型
    /// </summary>
    public interface IDataSourceReder
    {
        void InitParameter(IDataEngine engine);

        //过滤掉特定的值
        void InitFilter(string fieldName, List<object> values);

        void Reader(string filename);

        bool IsSupportFileType(string exname);

        void UpdateFileTitle();

        //原始记录数
        int RowCount { get; set; }

        //设定过滤条件之后的数量
        int RowCountForData { get; }
    }
}

/*
 * Declares the parameter source used during pre-import: a data operation chosen by
 * EDataProcessType that returns an int, author and title text formatting, parameter tables chosen
 * by a numeric command type, publisher rows looked up from an ISBN, and a sale-number value.
 */
using System.Data;
using System.Data.SqlClient;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core
{
    /// <summary>
    /// The explicit values 0 to 3 let callers pass or store the operation as a number.
    /// </summary>
    public enum EDataProcessType
    {
        Insert = 0,
        Update = 1,
        Delete = 2,
        Scalar = 3
    }

    public interface IDataSourceParameter
    {
        int DataProcess(EDataProcessType dpt);

        /// <summary>
        /// 基于规则，转换数据
        /// </summary>
        string FormatInvalidAuthorString(string vlaue);

        /// <summary>
        /// 取参数数据
        /// </summary>
        /// <param name="cmdtype">0、普通编码变换；1、空格变换；2、空值变换；3、__NextOrgID__及__CurrentOrgID__取值</param>
        /// <returns></returns>
        DataTable GetParameter(int cmdtype);

        /// <summary>
        /// 基于规则，转换数据
        /// </summary>
        string FormatInvalidTitleString(string vlaue);

        /// <summary>
        /// 基于ISBN寻找出版社
        /// </summary>
        DataRow[] FindPublishISBN(string value);

        /// <summary>
        /// 单据用不上
        /// </summary>
        int SaleNumMinus { get; }
    }
}

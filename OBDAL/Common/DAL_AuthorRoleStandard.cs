/*
 * Supplies the author-role parser's rule tables through one multi-statement query and writes a
 * book's AuthorRoleFlag. Each override handles a single command type, DataSetToEntity for reading
 * and UpDate for writing, and passes every other CmdType unchanged to the DAL_OB base.
 */
using System.Data;
using OBModel.Common;
using OBSystem2014.Core.Entity;

namespace OBDAL.Common
{
    public class DAL_AuthorRoleStandard : DAL_OB<MD_AuthorRoleStandard>
    {
        /// <summary>The parser's rules, seven tables in the order the BLL reads them.</summary>
        public override DataSet GetDataSet(MD_AuthorRoleStandard md)
        {
            switch (md.CmdType)
            {
                // The statements run as one batch, so each table's index in the returned DataSet
                // is its position here; adding, removing or reordering a SELECT shifts every index
                // the reader depends on.
                case DataSetCmdType.DataSetToEntity:
                    //1责任角色标准 2责任角色标准准备词关键字 3人名副词 4中国的国名 5古代朝代 6转换关键词 7书名中应该忽略责任者关键词
                    return DAL_GlbVar.GetDataSet(@"SELECT AuthorRoleID, KeywordName FROM BaseInfo_AuthorRoleKeywordMap;
                        SELECT AuthorRoleID, KeywordName FROM BaseInfo_AuthorKeywordRoleMap;
                        SELECT KeywordName FROM BaseInfo_AuthorKeyword;
                        SELECT CountryName, ChangeToText FROM BaseInfo_Country;
                        SELECT Dynasty, ChangeToText FROM BaseInfo_DynastyInfo;
                        SELECT ToReplace, Replacement FROM KeywordToReplace;
                        SELECT RoleID, ContainKeyword, ExcludeKeyword FROM BaseInfo_BookTitleRoleMap;", md);
            }
            return base.GetDataSet(md);
        }

        /// <summary>Sets the author-role flag of the book BookID.</summary>
        public override int Update(MD_AuthorRoleStandard md)
        {
            switch (md.CmdType)
            {
                case DataSetCmdType.UpDate:
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET AuthorRoleFlag = @AuthorRoleFlag WHERE BookID = @BookID", md);
            }
            return base.Update(md);
        }
    }
}

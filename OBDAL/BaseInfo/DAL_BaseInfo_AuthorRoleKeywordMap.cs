/*
 * Finds the ID of the mapping row that matches the model's AuthorRoleID and KeywordName.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_AuthorRoleKeywordMap : DAL_OB<MD_BaseInfo_AuthorRoleKeywordMap>
    {
        /// <summary>The stored row of the same role and keyword.</summary>
        public override object Scalar(MD_BaseInfo_AuthorRoleKeywordMap md)
        {
            // sqlCondition is appended verbatim, so a non-empty one must start with a connective
            // such as AND.
            return DAL_GlbVar.Scalar("SELECT ID FROM BaseInfo_AuthorRoleKeywordMap WHERE AuthorRoleID = @AuthorRoleID AND KeywordName = @KeywordName " + md.sqlCondition, md);
        }
    }
}

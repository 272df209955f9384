using System.Collections.Generic;
using System.Linq;

namespace OBDAL
{
    /// <summary>库内查询公用的DAL</summary>
    public class DAL_InsideQryCommon
    {
        /// <summary>The part after the first ':' of "名称:ID" (AGetID) or the part before it; without ':' the value is all name and its ID is "".</summary>
        public static string GetIDFromNameID(string ANameID, bool AGetID)
        {
            int i = ANameID.IndexOf(':');
            if (i < 0)
                return AGetID ? "" : ANameID;
            return AGetID ? ANameID.Substring(i + 1) : ANameID.Substring(0, i);
        }

        /// <summary>A table or column name in brackets, "]" doubled.</summary>
        internal static string Ident(object name)
        {
            return "[" + (name ?? "").ToString().Replace("]", "]]") + "]";
        }

        /// <summary>A comma list of names as a bracketed list: "a,b" → "[a],[b]".</summary>
        internal static string Idents(IEnumerable<object> names)
        {
            return string.Join(",", names.Select(Ident));
        }
    }
}

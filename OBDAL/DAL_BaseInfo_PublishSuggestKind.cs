/*
 * Data access for MD_BaseInfo_PublishSuggestKind models, relying wholly on DAL_OB's inherited
 * behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_PublishSuggestKind : DAL_OB<MD_BaseInfo_PublishSuggestKind>
    {
    }
}

/*
 * An empty subclass, so MD_DataReceivePlan uses DAL_OB's data access unchanged.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataReceivePlan : DAL_OB<MD_DataReceivePlan>
    {
    }
}

using PrireLor;
using IXTALIO;
using CommonLib.DbDao.Sql;
using ElsaNia.Core.Entity;
using PrireLor._01SolteRix.SaleDataHandle;

namespace PELTEZO._01SolteRix.SaleDataHandle.PreImport
{
    /// <summary>
    /// Uses only the inherited BLL_OB behaviour for MD_UC_PreFieldSet.
    /// </summary>
    public class BLL_UC_PreFieldSet : BLL_OB<MD_UC_PreFieldSet, IXTALIO._01SolteRix.SaleDataHandle.DAL_UC_PreFieldSet>
    {
    }
}

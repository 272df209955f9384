using System.Data;
using OBSystem2014.Core.BLLIntf;
using OBDAL;
using OBModel;
using CommonLib;
using System.Data.SqlClient;

namespace PELTEZO
{
    /// <summary>
    /// Base Of OB
    /// </summary>
    /// <typeparam name="T">OB model</typeparam>
    /// <typeparam name="D">OB DataAccessLayer</typeparam>
    public class BLL_OB<T, D> : IBLL<T, D>
        where T : MD_OB, new()
        where D : DAL_OB<T>, new()
    {
        public T MD = new T();
        public virtual int Insert()
        {
            return d.Insert(MD);
        }
        public virtual int UpDate()
        {
            return d.Update(MD);
        }
        public virtual int Delete()
        {
            return d.Delete(MD);
        }
        public virtual System.Data.DataTable GetDataTable()
        {
            return d.GetDataTable(MD);
        }
        public virtual object Scalar()
        {
            return d.Scalar(MD);
        }
        public virtual void InitResource()
        {
            d.InitResource();
        }
        public virtual void FinalResource()
        {
            d.FinalResource();
        }
    }
}

/*
 * Generic business base that pairs a model type T with a data-access type D and forwards each
 * operation to a single D instance. Each operation has a parameterless form that works on the
 * public MD model and a form that takes an explicit model. The derived classes here set CmdType
 * and key fields on a model before calling these methods, so CmdType selects which command D runs.
 */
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
        /// <summary>
        /// One model instance per object. Values set on it remain for later parameterless calls, so
        /// every CmdType and key a call needs must be set again before each call.
        /// </summary>
        public T MD = new T();
        protected D d = new D();
        public virtual int Insert()
        {
            return Insert(MD);
        }
        public virtual int Insert(T t)
        {
            return d.Insert(t);
        }
        public virtual int UpDate()
        {
            return UpDate(MD);
        }
        public virtual int UpDate(T t)
        {
            return d.Update(t);
        }
        public virtual int Delete()
        {
            return Delete(MD);
        }
        public virtual int Delete(T t)
        {
            return d.Delete(t);
        }
        public virtual System.Data.DataTable GetDataTable()
        {
            return GetDataTable(MD);
        }
        public virtual System.Data.DataTable GetDataTable(T t)
        {
            return d.GetDataTable(t);
        }
        /// <summary>
        /// The modify flag is not passed on, so this overload returns the same result as
        /// GetDataTable(t).
        /// </summary>
        public virtual System.Data.DataTable GetDataTable(T t, bool modify)
        {
            return d.GetDataTable(t);
        }
        public virtual DataSet GetDataSet()
        {
            return GetDataSet(MD);
        }
        public virtual DataSet GetDataSet(T t)
        {
            return d.GetDataSet(t);
        }
        public virtual object Scalar()
        {
            return Scalar(MD);
        }
        public virtual object Scalar(T t)
        {
            return d.Scalar(t);
        }
        public virtual void ExecuteNonQuery(string sql)
        {
            d.ExecuteNonQuery(sql);
        }
        public virtual T GetModel(T t)
        {
            return d.GetModel(t);
        }
        /// <summary>
        /// InitResource and FinalResource are forwarded to the data layer unchanged.
        /// </summary>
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

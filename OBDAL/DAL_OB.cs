using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using OBModel;

namespace OBDAL
{
    /// <summary>
    /// Base of every DAL class. Its own methods work on the table named after the model
    /// (MD_X → X, key column ID) with the model's own members as columns, the caller's
    /// sqlCondition appended to the WHERE; a DAL_X overrides what its BLL needs otherwise.
    /// </summary>
    public class DAL_OB<T> where T : MD_OB
    {
        protected virtual string TableName
        {
            get { string name = typeof(T).Name; return name.StartsWith("MD_") ? name.Substring(3) : name; }
        }

        /// <summary>The model's own simple members, those MD_OB does not declare.</summary>
        private IEnumerable<MemberInfo> Columns(T md)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            return md.GetType().GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                .Concat(md.GetType().GetFields(flags))
                .Where(m => m.DeclaringType != typeof(MD_OB) && IsSimple(m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType));
        }

        private static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
        }

        /// <summary>WHERE of Update and Delete: the row of the model's ID where it has one that is set, and the caller's condition.</summary>
        private string KeyWhere(T md)
        {
            object id = DAL_GlbVar.MemberValue(md, "ID");
            bool hasKey = Columns(md).Any(m => m.Name.Equals("ID", StringComparison.OrdinalIgnoreCase)) && id != null && Convert.ToInt64(id) != 0;
            return " WHERE 1=1" + (hasKey ? " AND ID = @ID " : " ") + md.sqlCondition;
        }

        public virtual int Insert(T md)
        {
            List<string> cols = Columns(md).Select(m => m.Name).Where(n => !n.Equals("ID", StringComparison.OrdinalIgnoreCase)).ToList();
            string sql = cols.Count == 0
                ? "INSERT INTO " + TableName + " DEFAULT VALUES"
                : "INSERT INTO " + TableName + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", cols.Select(c => "@" + c)) + ")";
            int count = DAL_GlbVar.ExecuteNonQuery(sql, md);
            MemberInfo key = Columns(md).FirstOrDefault(m => m.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
            if (key != null)
            {
                object id = Convert.ChangeType(DAL_GlbVar.Conn.LastInsertRowId, Nullable.GetUnderlyingType(MemberType(key)) ?? MemberType(key));
                if (key is PropertyInfo) ((PropertyInfo)key).SetValue(md, id, null); else ((FieldInfo)key).SetValue(md, id);
            }
            return count;
        }

        private static Type MemberType(MemberInfo m)
        {
            return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType;
        }

        public virtual int Update(T md)
        {
            List<string> cols = Columns(md).Select(m => m.Name).Where(n => !n.Equals("ID", StringComparison.OrdinalIgnoreCase)).ToList();
            if (cols.Count == 0)
                return 0;
            return DAL_GlbVar.ExecuteNonQuery("UPDATE " + TableName + " SET " + string.Join(", ", cols.Select(c => c + " = @" + c)) + KeyWhere(md), md);
        }

        public virtual int Delete(T md)
        {
            return DAL_GlbVar.ExecuteNonQuery("DELETE FROM " + TableName + KeyWhere(md), md);
        }

        public virtual DataTable GetDataTable(T md)
        {
            return DAL_GlbVar.GetDataTable("SELECT * FROM " + TableName + " WHERE 1=1 " + md.sqlCondition, md);
        }

        public virtual DataSet GetDataSet(T md)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(GetDataTable(md));
            return ds;
        }

        public virtual object Scalar(T md)
        {
            return DAL_GlbVar.Scalar("SELECT * FROM " + TableName + " WHERE 1=1 " + md.sqlCondition, md);
        }

        public virtual void ExecuteNonQuery(string sql)
        {
            DAL_GlbVar.ExecuteNonQuery(sql);
        }

        /// <summary>The model loaded back; a DAL_X whose BLL reads members from GetModel's result overrides it.</summary>
        public virtual T GetModel(T md)
        {
            return md;
        }

        public virtual void InitResource()
        {
        }

        public virtual void FinalResource()
        {
        }
    }
}

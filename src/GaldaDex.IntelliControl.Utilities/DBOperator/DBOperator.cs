/*
 * Base class for the database operators. It holds the connection string that subclasses use and
 * gives every IDBOperator member a do-nothing default, so a subclass overrides only what it
 * supports.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace GaldaDex.IntelliControl.Utilities.DBOperator
{
    public abstract class DBOperator : IDBOperator
    {
        protected string connString;

        protected DBOperator()
        {

        }

        /// <summary>
        /// Write-only, so the connection string can be set after construction.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                connString = value;
            }
        }

        public virtual void BeginTrans(){ }

        public virtual void Close() { }


        public virtual void CommitTrans(){ }

        /// <summary>
        /// The defaults return false, 0 or null instead of throwing, so calling a member that was
        /// not overridden looks like an empty result.
        /// </summary>
        public virtual bool Connect(){ return false;}

        public virtual int ExecuteSql(string sql) { return 0;}

        public virtual int ExecuteStoredProcedure(params object[] parameters) { return 0;}

        public virtual int ExecuteImageSql(params object[] parameters) { return 0;}

        public virtual DataSet OpenStoredProcedure(params object[] parameters) { return null;}

        public virtual DataSet Open(string sql) { return null;}

        public virtual void Rollback(){}

        public virtual bool TransAction(IList SqlList){ return false;}
    }
}

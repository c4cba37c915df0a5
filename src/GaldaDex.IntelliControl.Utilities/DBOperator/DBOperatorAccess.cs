/*
 * Runs SQL against an Access database through OLE DB and overrides only the execute, query and
 * transaction members of DBOperator. Each method opens its own connection from the stored string
 * and closes it in a finally block, so no connection is held between calls. Connect, BeginTrans,
 * CommitTrans and Rollback keep their empty base behaviour. Errors are rethrown as a plain
 * Exception that carries only the original message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace GaldaDex.IntelliControl.Utilities.DBOperator
{
    public class DBOperatorAccess : DBOperator
    {
        public DBOperatorAccess(string connString)
        {
            this.connString = connString;
        }

        public override int ExecuteSql(string sql)
        {
            OleDbConnection accessConn = null;
            OleDbCommand accessComm = null;

            try
            {
                accessConn = new OleDbConnection(connString);
                accessComm = new OleDbCommand(sql, accessConn);
                accessComm.Connection.Open();
                return accessComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                if (accessComm != null)
                    accessComm.Dispose();
                if (accessConn != null)
                    accessConn.Close();
            }
        }

        public override DataSet Open(string sql)
        {
            OleDbConnection accessConn = null;

            try
            {
                DataSet ds = new DataSet();
                accessConn = new OleDbConnection(connString);
                accessConn.Open();
                // The connection is already open, so Fill leaves it open after loading the results
                // into the DataSet, and the finally block closes it.
                new OleDbDataAdapter(sql, accessConn).Fill(ds);
                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                if (accessConn != null)
                    accessConn.Close();
            }
        }

        public override bool TransAction(IList SqlList)
        {
            OleDbConnection accessConn = null;
            OleDbCommand accessComm = null;
            OleDbTransaction accessTrans = null;
            try
            {
                bool blnret = false;
                accessConn = new OleDbConnection(connString);
                accessComm = new OleDbCommand();
                accessConn.Open();
                // All statements share one ReadCommitted transaction, so the list is applied all
                // or nothing: a failure rolls back every statement that already ran.
                accessTrans = accessConn.BeginTransaction(IsolationLevel.ReadCommitted);
                accessComm.Connection = accessConn;
                accessComm.Transaction = accessTrans;
                // Each list item becomes SQL text through ToString. An empty list commits an empty
                // transaction and returns true.
                for (int i = 0; i < SqlList.Count; i++)
                {
                    accessComm.CommandText = SqlList[i].ToString();
                    accessComm.ExecuteNonQuery();
                }
                accessTrans.Commit();
                blnret = true;
                return blnret;
            }
            catch (Exception e)
            {
                // accessTrans is still null when opening the connection or starting the
                // transaction failed, and then there is nothing to roll back.
                if (accessTrans != null)
                    accessTrans.Rollback();
                throw new Exception(e.Message);
            }
            finally
            {
                if (accessComm != null)
                    accessComm.Dispose();
                if (accessConn != null)
                    accessConn.Close();
            }
        }

    }
}

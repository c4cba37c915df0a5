/*
 * Wraps SQL Server access around one connection and one reused command, both created by Connect.
 * Each Execute or Open method overwrites the command's text and type, attaches any parameters,
 * runs it and clears the parameters, so calls must not overlap. BeginTrans attaches a transaction
 * to the shared command until CommitTrans or Rollback. TransAction instead builds its own command
 * and transaction and then closes everything. Close releases the transaction, the command and the
 * connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GaldaDex.IntelliControl.Utilities.DBOperator
{
    /// <summary>
    /// SQL Server operator that keeps one connection and one command for its whole life; Connect
    /// must run before any other call.
    /// </summary>
    public class DBOperatorSQLServer : DBOperator
    {
        SqlConnection sqlConn;
        /// <summary>
        /// Every call reuses this command and overwrites its CommandText and CommandType.
        /// TransAction replaces it with a new one.
        /// </summary>
        SqlCommand sqlComm;
        /// <summary>
        /// Set only by BeginTrans, so CommitTrans and Rollback throw NullReferenceException if
        /// BeginTrans never ran.
        /// </summary>
        SqlTransaction Trans;  
        
        bool isTrans = false;
        
        public DBOperatorSQLServer(string connString)
        {
            // Only stores the string; no connection opens until Connect.
            this.connString = connString;
            isTrans = false;
        }
        public override void Close()
        {
            // Each null check lets Close run even when Connect or BeginTrans never ran.
            if (Trans != null)
                Trans.Dispose();
            if (sqlComm != null)
                sqlComm.Dispose();
            if (sqlConn != null)
                sqlConn.Close();
        }

        public override void BeginTrans()
        {
            isTrans = true;
            // Needs Connect first; from here on every command runs inside Trans until CommitTrans
            // or Rollback.
            Trans = sqlConn.BeginTransaction();
            sqlComm.Transaction = Trans;
           
        }

        public override void CommitTrans()
        {
            // Commits every command run on the shared command since BeginTrans.
            Trans.Commit();
        }
        public override bool Connect()
        {
            try
            {
                sqlConn = new SqlConnection(connString);
                sqlConn.Open();

                sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;

                return true;
            }
            catch (Exception e)
            {
                // Any failure, including a malformed connection string, becomes an
                // ApplicationException carrying the original message. So Connect either returns
                // true or throws, and never returns false.
                throw new ApplicationException("联接数据库错误，系统信息：" + e.Message);
            }
        }

        public override int ExecuteSql(string sql)
        {
            try
            {
                sqlComm.CommandText = sql;
                sqlComm.CommandType = CommandType.Text;
                // Returns the affected row count, e.g. 3 for an UPDATE that touches three rows, or
                // -1 for statements that report no count.
                return sqlComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // Only SqlException is caught here; any other exception passes through unchanged.
                throw e;
            }
        }
        /// <summary>
        /// parameters[0] is the procedure name; the rest must be SqlParameter, and anything else is
        /// added as null.
        /// </summary>
        public override int ExecuteStoredProcedure(params object[] parameters)
        {
            int rows;

            try
            {
                // An empty array throws IndexOutOfRangeException here, because the procedure name
                // is required.
                sqlComm.CommandText = Convert.ToString(parameters[0]);
                sqlComm.CommandType = CommandType.StoredProcedure;
                if (parameters.Length > 1)
                {
                    for (int i = 1; i < parameters.Length; i++)
                    {
                        object p = parameters[i];
                        sqlComm.Parameters.Add(parameters[i] as SqlParameter);
                    }
                }
                rows = sqlComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                // Cleared on every path, so that no parameter stays on the shared command.
                sqlComm.Parameters.Clear();
            }
            return rows;
        }


        /// <summary>
        /// Encodes the image as BMP into memory and returns the full byte buffer; ExecuteImageSql
        /// uses it for each image parameter.
        /// </summary>
        public byte[] ImageToByteArray(System.Drawing.Image imageIn)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            return ms.ToArray();
        }

        /// <summary>
        /// parameters[0] is the SQL text; each other item is an object[] of {parameter name,
        /// Image}, stored as BMP bytes.
        /// </summary>
        public override int ExecuteImageSql(params object[] parameters)
        {
            int rows;
            try
            {
                sqlComm.CommandText = Convert.ToString(parameters[0]);
                sqlComm.CommandType = CommandType.Text;
                if (parameters.Length > 1)
                {
                    for (int i = 1; i < parameters.Length; i++)
                    {
                        // Each item must be an object[] holding the parameter name at index 0 and
                        // the Image at index 1.
                        object[] param = parameters[i] as object[];
                        SqlParameter sp = new SqlParameter(param[0] as string, SqlDbType.Image);
                        System.Drawing.Image img = param[1] as System.Drawing.Image;
                        // Returns -1 without running the SQL.
                        if (img == null) return -1;
                        sp.Value = ImageToByteArray(img);
                        sqlComm.Parameters.Add(sp);
                    }
                }
                rows = sqlComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                // This also removes parameters added before a null image made the method return
                // -1.
                sqlComm.Parameters.Clear();
            }
            return rows;
        }
        public override DataSet OpenStoredProcedure(params object[] parameters)
        {
            DataSet ds;
            try
            {
                sqlComm.CommandText = Convert.ToString(parameters[0]);
                sqlComm.CommandType = CommandType.StoredProcedure;
                if (parameters.Length > 1)
                {
                    for (int i = 1; i < parameters.Length; i++)
                    {
                        object p = parameters[i];
                        sqlComm.Parameters.Add(parameters[i] as SqlParameter);
                    }
                }
                ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(sqlComm);
                // Each result set the procedure returns becomes its own DataTable in the DataSet,
                // named Table, Table1 and so on.
                adapter.Fill(ds);
                adapter.Dispose();
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                sqlComm.Parameters.Clear();
            }
            return ds;
        }
        public override DataSet Open(string sql)
        {
            // The adapter is declared outside the try block so that finally can dispose it on both
            // the success path and the failure path.
            SqlDataAdapter adapter = null;
            try
            {
                DataSet ds = new DataSet();
                sqlComm.CommandText = sql;
                sqlComm.CommandType = CommandType.Text;
                adapter = new SqlDataAdapter(sqlComm);
                // Fill opens no connection of its own here, because the shared command already
                // uses the connection opened by Connect.
                adapter.Fill(ds);
                return ds;
            }
            catch (SqlException e_sql)
            {
                throw e_sql;
            }
            finally
            {
                if (adapter != null)
                    adapter.Dispose();
            }

        }

        public override void Rollback()
        {
            // Undoes every command run on the shared command since BeginTrans.
            Trans.Rollback();
        }

        /// <summary>
        /// Runs every SqlList item's ToString() as SQL in one transaction and replaces the shared
        /// command; on any failure it rolls back and rethrows as ApplicationException.
        /// </summary>
        public override bool TransAction(IList SqlList)
        {
            // Kept separate from the Trans field, so this method does not touch a transaction
            // started by BeginTrans.
            SqlTransaction myTrans = null;
            try
            {
                // A fresh command replaces the shared one, so no leftover parameters or BeginTrans
                // transaction carry over. Its CommandType defaults to Text.
                sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConn;
                myTrans = sqlConn.BeginTransaction();
                sqlComm.Transaction = myTrans;
                // Statements run in list order. If the second of three fails, the first is rolled
                // back and the third never runs.
                for (int i = 0; i < SqlList.Count; i++)
                {
                    sqlComm.CommandText = SqlList[i].ToString();
                    sqlComm.ExecuteNonQuery();
                }
                myTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Stays null when the failure happens before BeginTransaction, so there is nothing
                // to roll back.
                if (myTrans != null)
                    myTrans.Rollback();
                throw new System.ApplicationException("事务操作出错，系统信息：" + e.Message);
            }
            finally
            {
                if (myTrans != null)
                    myTrans.Dispose();
                // Close runs on both paths, so the operator must call Connect again before any
                // further use.
                Close();
            }

        }


    }
}

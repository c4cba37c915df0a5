using System;
using System.Data;

namespace GaldaDex.IntelliControl.Utilities.DBOperator
{
    /// <summary>
    /// Contract for database access. The caller sets ConnectionString, then calls Connect, and
    /// finally Close.
    /// </summary>
    public interface IDBOperator
    {
        /// <summary>
        /// The property is write-only, so a caller cannot read back the connection string it set.
        /// </summary>
        string ConnectionString { set; }

        #region 数据库操作

        /// <summary>
        /// 开启一个事务
        /// </summary>
        void BeginTrans();

        /// <summary>
        /// 关闭连接
        /// </summary>
        void Close();

        /// <summary>
        /// 提交一个事务
        /// </summary>
        void CommitTrans();

        /// <summary>
        /// 连接数据库
        /// </summary>
        bool Connect();

        /// <summary>
        /// 执行一条SQL语句
        /// </summary>
        int ExecuteSql(string sql);

        /// <summary>
        /// 执行存储过程
        /// </summary>
        int ExecuteStoredProcedure(params object[] parameters);

        /// <summary>
        /// 执行带图像的SQL语句
        /// </summary>
        int ExecuteImageSql(params object[] parameters);

        /// <summary>
        /// 执行访问存储过程语句，返回记录集
        /// </summary>
        DataSet OpenStoredProcedure(params object[] parameters);

        /// <summary>
        /// 执行查询语句，返回记录集
        /// </summary>
        DataSet Open(String sql);

        /// <summary>
        /// 回滚一个事务
        /// </summary>
        void Rollback();

        /// <summary>
        /// 将IList集合中的SQL全部放在一个事务中执行
        /// </summary>
        bool TransAction(System.Collections.IList SqlList);

        #endregion
    }
}

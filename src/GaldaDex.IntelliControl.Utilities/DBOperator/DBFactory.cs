/*
 * Builds a database operator either from the db settings in app.xml under the application's base
 * directory or from a connection string the caller supplies. The XML route rereads the type and
 * connection string on every call and picks the Access or SQL Server operator. Only the SQL Server
 * operators are connected before being returned.
 */
using System;

namespace GaldaDex.IntelliControl.Utilities.DBOperator
{
    public class DBFactory
    {

        static string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "app.xml";
        static string dbType;

        public static IDBOperator CreateDBOperator()
        {
            IDBOperator operater = null;
            OperateXmlFile.ReadConfig(xmlFile, "/config/db/dbType", null, ref dbType);
            string connString = null;
            OperateXmlFile.ReadConfig(xmlFile, "/config/db/connString", null, ref connString);

            // Any other type name, including an unset one, falls through to the exception after
            // the switch.
            switch (dbType)
            {
                case "Access":
                    return new DBOperatorAccess(connString);
                case "SQLServer":
                    operater = new DBOperatorSQLServer(connString);
                    operater.Connect();
                    return operater;
                default:
                    break;
            }
            throw new Exception("没有确定数据库类型");


        }

        public static IDBOperator CreateDBOperator(string connString)
        {
            IDBOperator operater = null;
            operater = new DBOperatorSQLServer(connString);
            operater.Connect();
            return operater;


        }

        static string DBType
        {
            get
            {
                OperateXmlFile.ReadConfig(xmlFile, "/config/db/dbType", null, ref dbType);
                return dbType;
            }
        }

    }
}

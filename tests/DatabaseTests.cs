using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GaldaDex.IntelliControl.Utilities.DBOperator;
using Xunit;

namespace eSecurity.Tests
{
    /// <summary>
    /// Runs stubs/tds_server.py (the SQL Server stand-in) on a free port for the test class.
    /// </summary>
    public class SqlServerStandIn : IDisposable
    {
        public readonly int Port;
        readonly Process server;

        public SqlServerStandIn()
        {
            // Port 0 lets the system choose a free port. The listener is stopped so the server can
            // bind to that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // This walks up from the output folder until stubs/tds_server.py is found. TrimEnd
            // makes each step drop one whole folder.
            while (!File.Exists(Path.Combine(dir, "stubs", "tds_server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            server = Process.Start(new ProcessStartInfo("python3",
                Path.Combine(dir, "stubs", "tds_server.py") + " " + Port) { UseShellExecute = false });
            // The server is ready once a connection succeeds. The filter retries 50 times at 100
            // ms, and the 51st failure is thrown.
            for (int i = 0; ; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) when (i < 50) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            server.Kill();
            // Waiting for exit frees the port before another fixture starts.
            server.WaitForExit();
        }
    }

    // Every test that writes app.xml is here, so that none runs in parallel with another.
    public class DatabaseTests : IClassFixture<SqlServerStandIn>
    {
        readonly int port;

        public DatabaseTests(SqlServerStandIn standIn)
        {
            port = standIn.Port;
        }

        IDBOperator Create(string dbType = "SQLServer")
        {
            // DBFactory reads dbType and the connection string from this file, so each call
            // rewrites it.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "app.xml",
                "<config><db><dbType>" + dbType + "</dbType><connString>Data Source=127.0.0.1," + port
                + ";User ID=sa;Password=x</connString></db></config>");
            return DBFactory.CreateDBOperator();
        }

        [Fact]
        public void ExecuteSql_ThenOpen_ReadsEveryColumnType()
        {
            IDBOperator db = Create();
            db.ExecuteSql("create table kinds(i int, f float, t text, b blob, n int)");
            // ExecuteSql returns the number of rows affected.
            Assert.Equal(1, db.ExecuteSql("insert into kinds values(7, 2.5, '中文', x'00ff', null)"));

            DataRow row = db.Open("select * from kinds").Tables[0].Rows[0];
            // An int column comes back as a long.
            Assert.Equal(7L, row["i"]);
            Assert.Equal(2.5, row["f"]);
            Assert.Equal("中文", row["t"]);
            Assert.Equal(new byte[] { 0, 255 }, row["b"]);
            Assert.Equal(DBNull.Value, row["n"]);
            Assert.Throws<SqlException>(() => db.Open("select * from missing"));
        }

        [Fact]
        public void TransAction_CommitsAll_RollsBackAllWhenOneFails()
        {
            Assert.True(Create().TransAction(new ArrayList {
                "create table list(a int)", "insert into list values(1)", "insert into list values(2)" }));
            // One failing statement throws ApplicationException and undoes the whole batch, so the
            // table keeps its 2 rows.
            Assert.Throws<ApplicationException>(() => Create().TransAction(new ArrayList {
                "insert into list values(3)", "insert into missing values(4)" }));
            Assert.Equal(2, Create().Open("select a from list").Tables[0].Rows.Count);
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void BeginTrans_CommitKeeps_RollbackLeavesNothing(bool commit, int rows)
        {
            IDBOperator db = Create();
            // Each case gets its own table, because the server keeps tables for the whole test
            // class.
            string table = "trans_" + commit;
            db.ExecuteSql("create table " + table + "(a int)");
            db.BeginTrans();
            db.ExecuteSql("insert into " + table + " values(1)");
            if (commit)
                db.CommitTrans();
            else
                db.Rollback();
            Assert.Equal(rows, db.Open("select a from " + table).Tables[0].Rows.Count);
        }

        [Fact]
        public void ExecuteImageSql_StoresBmpBytes()
        {
            IDBOperator db = Create();
            db.ExecuteSql("create table pictures(data image)");
            var bitmap = new Bitmap(3, 2);
            bitmap.SetPixel(1, 1, Color.Red);
            var bmp = new MemoryStream();
            bitmap.Save(bmp, ImageFormat.Bmp);

            // A Bitmap passed as a parameter value is stored as its BMP bytes.
            Assert.Equal(1, db.ExecuteImageSql("insert into pictures(data) values(@data)",
                new object[] { "@data", bitmap }));
            Assert.Equal(bmp.ToArray(), db.Open("select data from pictures").Tables[0].Rows[0]["data"]);
        }

        [Fact]
        public void StoredProcedures_BindParametersByName()
        {
            IDBOperator db = Create();
            db.ExecuteSql("create table people(id int, name text)");
            db.ExecuteSql("create procedure add_person as insert into people values(@id, @name)");
            db.ExecuteSql("create procedure find_person as select name from people where id = @id");

            // Parameters are given out of order, so binding must go by name.
            Assert.Equal(1, db.ExecuteStoredProcedure("add_person",
                new SqlParameter("@name", "张三"), new SqlParameter("@id", 5)));
            DataTable found = db.OpenStoredProcedure("find_person", new SqlParameter("@id", 5)).Tables[0];
            Assert.Equal("张三", found.Rows[0]["name"]);
            Assert.Throws<SqlException>(() => db.ExecuteStoredProcedure("missing"));

            // A failed call leaves none of its parameters for the next one.
            Assert.Throws<SqlException>(() => db.ExecuteStoredProcedure("missing", new SqlParameter("@id", 6)));
            Assert.Equal(1, db.ExecuteStoredProcedure("add_person",
                new SqlParameter("@name", "李四"), new SqlParameter("@id", 6)));
            Assert.Throws<SqlException>(() => db.OpenStoredProcedure("missing", new SqlParameter("@id", 6)));
            Assert.Equal("李四", db.OpenStoredProcedure("find_person", new SqlParameter("@id", 6)).Tables[0].Rows[0]["name"]);
        }

        [Fact]
        public void DbType_AccessGivesAccessOperator_OtherThrows()
        {
            Assert.IsType<DBOperatorAccess>(Create("Access"));
            // Any other dbType throws exactly Exception.
            Assert.Throws<Exception>(() => Create("Oracle"));
        }
    }
}

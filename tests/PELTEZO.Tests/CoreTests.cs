using System.IO;
using OBDAL;
using PELTEZO;
using Xunit;

namespace PELTEZO.Tests
{
    public class CoreTests : TestDb
    {
        [Fact]
        public void StartUpCreatesTheDatabaseAndReconnects()
        {
            Assert.True(File.Exists(Path.Combine(Dir, "OB.db")));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_Dept VALUES (1, 'IT')");
            Assert.Null(BLL_GlbFunc.ReConnect());
            Assert.Equal(1, BLL_GlbFunc.TestGetTable("SELECT * FROM Sys_Dept").Rows.Count);
        }
    }
}

using System;
using System.IO;
using PELTEZO;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Each test starts on an empty database in a fresh folder, as a caller starts.</summary>
    public abstract class TestDb : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "ob_" + Guid.NewGuid().ToString("N"));

        protected TestDb()
        {
            Directory.CreateDirectory(Dir);
            BLL_GlbFunc.SaveDBCfg(Dir, "OB");
            Assert.Null(BLL_GlbFunc.InitMainDB());
        }

        public virtual void Dispose()
        {
            OBDAL.DAL_GlbFunc.FinalDB();
            Directory.Delete(Dir, true);
        }
    }
}

using HDPLC_MANAGER;
using Xunit;

namespace Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectFindsEveryAdapterAndStoresIt()
        {
            using (ProgramFixture p = new ProgramFixture())
            {
                EventArgsNotifyBuildStatus status = p.Connect();
                Assert.Equal(0, status.Result);
                Assert.Equal(4, status.FindNum);
                Assert.Equal(4, status.GetNum);
                Assert.Equal(4, p.Db.GetItemCount(SQLITE_MANAGER.SQLiteManager.TABLE_TYPE.PLC_TERMINAL));
            }
        }
    }
}

using System.IO;
using Xunit;

namespace ObdaNor.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void AssemblyLoads()
        {
            Assert.NotNull(typeof(ObdaNor.ChangeResolution).Assembly);
        }
    }
}

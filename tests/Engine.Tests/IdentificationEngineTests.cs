/*
 * Checks that settings made on an IdentificationEngine before it connects, including one changed
 * twice, are accepted and leave it unconnected.
 */
using Engine.SDK;
using Engine.SDK.DigitalID;
using Xunit;

namespace Engine.Tests
{
    public class IdentificationEngineTests
    {
        [Fact]
        public void SettingsMadeBeforeTheEngineConnectsAreQueuedAndMayChange()
        {
            var engine = new IdentificationEngine();
            engine.LoggingEnabled = true;
            engine.LoggingEnabled = false;
            engine.MdlConfiguration = new MdlConfiguration();
            Assert.False(engine.EngineProcessConnected);
        }
    }
}

/*
 * Checks that the licence singleton refuses the feature check, and that Library.Shutdown leaves
 * the thread affinity manager uninitialized.
 */
using DalnoRo.Framework.Licensing;
using DalnoRo.Framework.Utils;
using Xunit;

namespace DalnoRo.Framework.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void VerifyFeature_IsRefused()
        {
            FlexNetPublisher licence = FlexNetPublisher.Instance;
            // The refusal carries the name of ServerConnectionFailed in its message, and no
            // fulfillment id is set afterwards.
            ManagedException refusal = Assert.Throws<ManagedException>(() => licence.VerifyFeature());
            Assert.Contains(FlexNetPublisher.ECheckoutResult.ServerConnectionFailed.ToString(), refusal.Message);
            Assert.Equal("", licence.GetFulfillmentId());
            licence.CheckinFeatures();
        }

        [Fact]
        public void Shutdown_LeavesTheAffinityManagerUninitialized()
        {
            ThreadAffinityManager.Instance.Initialize();
            Library.Shutdown();
            // Bind returning -1 is how these tests detect an uninitialized manager, the same check
            // that UtilsTests uses.
            Assert.Equal(-1, ThreadAffinityManager.Instance.Bind());
        }
    }
}

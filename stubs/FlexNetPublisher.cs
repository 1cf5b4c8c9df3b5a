// Stand-in for the licence client's native calls, with a licence server behind it that always
// refuses: every feature checkout fails as if the server could not be reached, no fulfillment
// exists, and there is never anything checked out to give back.
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Licensing
{
    public sealed partial class FlexNetPublisher
    {
        // The empty native string of a missing fulfillment id.
        private static readonly unsafe sbyte* _noFulfillmentId = (sbyte*)NativeMemory.AllocZeroed(1);

        private static void FlexNetPublisher_VerifyFeature()
        {
            throw new ManagedException("The feature could not be checked out: " + ECheckoutResult.ServerConnectionFailed);
        }

        private static unsafe sbyte* FlexNetPublisher_GetFulfillmentId()
        {
            return _noFulfillmentId;
        }

        private static void FlexNetPublisher_CheckinFeatures()
        {
        }
    }
}

/*
 * Exposes a single FlexNetPublisher instance. It is created eagerly and can be reached only
 * through Instance, because the constructor is private. Its methods forward to native
 * FlexNetPublisher_ routines, and its enums declare the result codes for checkout, fulfillment
 * checks and activation.
 */
using System.Text;

using Encoding = System.Text.Encoding;

namespace DalnoRo.Framework.Licensing
{
    public sealed partial class FlexNetPublisher
    {
        // singleton implementation
        private static FlexNetPublisher _singleton = new FlexNetPublisher();

        public static FlexNetPublisher Instance
        {
            get { return FlexNetPublisher._singleton; }
        }

        public enum ECheckoutResult : int
        {
            Success             = 0,
            ServerConnectionFailed,
            FeatureNotFound,
            BadSystemClock,
            FeatureExpired,
            MaxUsersReached,
            UnknownError
        }

        public enum EFulfillmentCheckResult : int
        {
            Valid = 0,
            NotFound,
            Expired,
            NotTrusted
        }

        public enum EActivationResult : int
        {
            Undefined           = 0,
            Activated           = 1,
            AlreadyActivated    = 2,
            Returned            = 3,
            InternalError       = 1,
            CommunicationError  = -2,
            Denied              = -3
        }

        public unsafe string GetFulfillmentId()
        {
            // Copies the null-terminated native string returned by
            // FlexNetPublisher_GetFulfillmentId into a new managed string.
            return new string(FlexNetPublisher_GetFulfillmentId());
        }

        /// <summary>
        /// CheckinFeatures and VerifyFeature return nothing; each forwards directly to the native
        /// routine of the same name.
        /// </summary>
        public void CheckinFeatures()
        {
            FlexNetPublisher_CheckinFeatures();
        }
        public void VerifyFeature()
        {
            FlexNetPublisher_VerifyFeature();
        }

        // Internal stuff
        private FlexNetPublisher()
        {
        }
    }
}

/*
 * Holds one license record as a mutable value type of text fields plus a disabled flag.
 */
namespace DalnoRo.Framework.Licensing
{
    public struct SLicenseInfo
    {
        public string EntitlementId;
        public string FulfillmentId;
        /// <summary>
        /// Stored as raw text; nothing here parses it.
        /// </summary>
        public string ExpirationDate;
        public string SuiteId;
        public string FeatureLine;
        public string ActServerChain;
        public string FulfillmentType;
        public bool IsDisabled;
    }
}

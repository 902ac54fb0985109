/*
 * Holds one feature's storage quota: its ID, whether it covers fax or voice, and the limit in
 * bytes.
 */
using System;

namespace TorroTia.Config
{
    public enum QuotaType
    {
        None = 0,
        Fax,
        Voice
    }

    public class QuotaFeature
    {
        public Guid FeatureID { get; set; }

        public QuotaType QuotaType { get; set; }

        // quota in Byte
        public long QuotaInBytes { get; set; }
    }
}

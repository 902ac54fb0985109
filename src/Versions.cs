/*
 * Models versions as major and minor number pairs that compare by value. A database-layer subtype
 * adds fixed required schema numbers, and a web-service-layer subtype pairs its own version with a
 * database-layer version and formats a path fragment.
 */
using System;

namespace TorroTia
{
    public class SystemVersion
    {
        protected int major;
        protected int minor;
        public SystemVersion(int major, int minor)
        {
            this.major = major;
            this.minor = minor;
        }
        public override string ToString()
        {
            return "Version:" + major + "." + minor;
        }
        public override int GetHashCode()
        {
            // Hashes the same "major,minor" text that Equals compares, so equal versions hash
            // alike; version 2.5 hashes the string "2,5".
            return string.Format("{0},{1}", major, minor).GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Subtypes match on numbers alone, so a DBLayerVersion 1.2 equals a WSLayerVersion
            // 1.2.
            if (obj is SystemVersion)
            {
                SystemVersion other = (SystemVersion)obj;
                if (minor == other.minor && major == other.major)
                    return true;
            }
            return false;
        }
    }

    public class DBLayerVersion : SystemVersion
    {
        /// <summary>
        /// Static with read-only accessors, so every instance reports the same required values.
        /// </summary>
        private static int m_RequiredDBSchemaVersion = 1000008;
        private static int m_RequiredReportDBSchemaVersion = 1000001;

        public static int RequiredDBSchemaVersion
        {
            get { return m_RequiredDBSchemaVersion; }
        }
        public static int RequiredReportDBSchemaVersion
        {
            get { return m_RequiredReportDBSchemaVersion; }
        }

        public DBLayerVersion(int major, int minor)
            : base(major, minor)
        {
        }
    }

    public class WSLayerVersion : SystemVersion
    {
        protected DBLayerVersion dbLayerVersion;
        public DBLayerVersion DBLayerVersion
        {
            get { return dbLayerVersion; }
        }
        public WSLayerVersion(int major, int minor, DBLayerVersion dbLayerVersion)
            : base(major, minor)
        {
            this.dbLayerVersion = dbLayerVersion;
        }
        public string getBindingPathFragment()
        {
            // Version 3.1 yields "WS3_1", with no prefix or dot, unlike ToString.
            return "WS" + major + "_" + minor;
        }
    }

}

/*
 * Tests how the resource manager looks up texts, enum names and cultures, and how the trace
 * wrapper filters by switch level. The trace test hooks its collecting listener into the global
 * Trace listener collection. It removes the listener in finally, so later tests do not collect
 * lines into it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using TorroTia.Globalization;
using TorroTia.Tracing;
using Xunit;

namespace TorroTia.Tests
{
    /// <summary>
    /// Named like the EnumResources entries ENUM_SDayOfWeek_*.
    /// </summary>
    public enum SDayOfWeek
    {
        Monday,
        /// <summary>
        /// Has no table entry, so looking it up returns null.
        /// </summary>
        Someday
    }

    /// <summary>
    /// Collects the lines written through System.Diagnostics.Trace.
    /// </summary>
    public class CollectingTraceListener : TraceListener
    {
        public readonly List<string> Lines = new List<string>();

        public override void Write(string message)
        {
            // Write and Holds take the same lock, so lines traced from other threads during a test
            // do not race with the search.
            lock (Lines) Lines.Add(message);
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }

        public bool Holds(string text)
        {
            lock (Lines) return Lines.Any(l => l.Contains(text));
        }
    }

    public class ResourceTests
    {
        [Fact]
        public void SettingsAnswerOemAndShareName()
        {
            // The OEM name and the share name resolve to the same settings value.
            Assert.Equal("IpPbx", SResourceManager.Localize(SStringResources.OEMName));
            Assert.Equal("IpPbx", SResourceManager.Localize(SStringResources.IDS_SHARENAME));
        }

        [Fact]
        public void LocalizeFindsResourceTexts()
        {
            Assert.Equal("Access denied.", SResourceManager.Localize("AccessDenied"));
            // Without a culture, an unknown key gives null.
            Assert.Null(SResourceManager.Localize("NoSuchText"));

            CultureInfo german = new CultureInfo("de");
            // With an explicit culture, the German lookup returns the same English text, and an
            // unknown key comes back as the key itself instead of null.
            Assert.Equal("Access denied.", SResourceManager.Localize(german, "AccessDenied"));
            Assert.Equal("NoSuchText", SResourceManager.Localize(german, "NoSuchText"));

            Assert.Contains(new CultureInfo("en"), SResourceManager.AvailableCultureInfos);
        }

        [Fact]
        public void LocalizeEnumReadsTheEnumTable()
        {
            Assert.Equal("Monday", SResourceManager.LocalizeEnum(SDayOfWeek.Monday));
            Assert.Null(SResourceManager.LocalizeEnum(SDayOfWeek.Someday));
            // A plain int that is not an enum value gives the empty string.
            Assert.Equal("", SResourceManager.LocalizeEnum(5));
        }

        [Fact]
        public void TraceSwitchLevelDecidesWhatIsWritten()
        {
            var listener = new CollectingTraceListener();
            Trace.Listeners.Add(listener);
            try
            {
                // With the switch at Error, only TraceError writes. Each line is prefixed with the
                // type name and the method name, as in "ResourceTests.Check: ", and the info and
                // verbose calls write nothing.
                var trace = new STraceInfo(new TraceSwitch("ResourceTests", "test") { Level = TraceLevel.Error }, typeof(ResourceTests));
                trace.TraceError("Check", "error {0}", 1);
                trace.TraceInfo("Check", "info {0}", 2);
                trace.Trace("Check", "verbose {0}", 3);
                Assert.True(listener.Holds("ResourceTests.Check: error 1"));
                Assert.False(listener.Holds("info 2"));
                Assert.False(listener.Holds("verbose 3"));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }
    }
}

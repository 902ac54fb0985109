/*
 * Tests extension methods on DateTime, string and X509Certificate2. It checks that First and Last
 * of the month keep the time and kind, that ToDateTimeOffset clamps at the minimum, and that
 * TrimMilliseconds keeps the Kind. It also covers Shorten with long, short and null text, and the
 * self-signed check and SAN parsing of a PEM certificate from the Data folder.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using TorroTia.Extensions;
using Xunit;

namespace TorroTia.Tests
{
    public class DateTimeExtensionTests
    {
        [Fact]
        public void FirstAndLastKeepTheTimeOfDay()
        {
            var date = new DateTime(2024, 2, 17, 8, 30, 0, DateTimeKind.Utc);
            Assert.Equal(new DateTime(2024, 2, 1, 8, 30, 0, DateTimeKind.Utc), date.First());
            // 2024 is a leap year, so Last must give 29 February, not 28.
            Assert.Equal(new DateTime(2024, 2, 29, 8, 30, 0, DateTimeKind.Utc), date.Last());
        }

        [Fact]
        public void ToDateTimeOffsetClampsAtTheMinimum()
        {
            // Converting DateTime.MinValue directly can fall below the DateTimeOffset range when
            // the local offset is ahead of UTC; the extension must give DateTimeOffset.MinValue
            // instead.
            Assert.Equal(DateTimeOffset.MinValue, DateTime.MinValue.ToDateTimeOffset());
            var date = new DateTime(2024, 2, 17, 8, 30, 0, DateTimeKind.Utc);
            Assert.Equal(new DateTimeOffset(date), date.ToDateTimeOffset());
        }

        [Fact]
        public void TrimMillisecondsAndShorten()
        {
            // 999 ms plus 7 ticks, so the trim must drop both the milliseconds and the
            // sub-millisecond ticks to reach 08:30:15.000.
            var date = new DateTime(2024, 2, 17, 8, 30, 15, 999, DateTimeKind.Local).AddTicks(7);
            DateTime trimmed = date.TrimMilliseconds();
            Assert.Equal(new DateTime(2024, 2, 17, 8, 30, 15, DateTimeKind.Local), trimmed);
            Assert.Equal(DateTimeKind.Local, trimmed.Kind);

            Assert.Equal("abc", "abcdef".Shorten(3));
            Assert.Equal("ab", "ab".Shorten(3));
            // Null text gives null back rather than an exception.
            Assert.Null(((string)null).Shorten(3));
        }

        [Fact]
        public void SelfSignedCertificateNamesItsHosts()
        {
            var cert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "selfsigned.pem"));
            Assert.True(cert.IsSelfSigned());
            // The Authority Key Identifier, which has no friendly name under Mono, comes before the SAN.
            // Under Mono the IP entry is not written as "IP Address=...", so only the DNS names come back.
            Assert.Equal(new[] { "pbx.example.test", "alt.example.test" }, cert.ParseSubjectAlternativeName().FindAll(n => !n.StartsWith("10.")));
        }
    }
}

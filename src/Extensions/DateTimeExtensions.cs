/*
 * Static extension helpers with no shared state: month-boundary date arithmetic, conversion to
 * DateTimeOffset clamped at its minimum, removal of sub-second time, reading DNS and IP entries
 * from a certificate's subject alternative name extension, a self-signed check, and string
 * truncation. Last builds on First; the other methods stand alone.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using TorroTia.Exceptions;

namespace TorroTia.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime First(this DateTime current)
        {
            // Day is 1-based, so March 17 gives AddDays(-16), which is March 1 at the same time of
            // day.
            return current.AddDays(1 - current.Day);
        }

        public static DateTime Last(this DateTime current)
        {
            var daysInMonth = DateTime.DaysInMonth(current.Year, current.Month);
            // For February 2024, DaysInMonth is 29, so the 1st plus 28 days gives the 29th.
            return current.First().AddDays(daysInMonth - 1);
        }

        public static DateTimeOffset ToDateTimeOffset(this DateTime dateTime)
        {
            // Values at or below the minimum in UTC return DateTimeOffset.MinValue rather than
            // calling the constructor, which rejects offsets whose UTC time falls outside the
            // supported range.
            return dateTime.ToUniversalTime() <= DateTimeOffset.MinValue.UtcDateTime
                ? DateTimeOffset.MinValue
                : new DateTimeOffset(dateTime);                                        
        }


        public static DateTime TrimMilliseconds(this DateTime dt)
        {
            // Kind is carried over so UTC and local values keep their meaning, and all ticks below
            // one second are dropped.
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0, dt.Kind);
        }

        public static List<string> ParseSubjectAlternativeName(this X509Certificate2 cert)
        {
            var hostNameDetected = new List<string>();

            // Only the first matching extension is used, and the multiline format puts each name
            // on its own line.
            var data = cert.Extensions.Cast<X509Extension>()
                        .Where(n => string.Equals(n.Oid.FriendlyName, "Subject Alternative Name", StringComparison.OrdinalIgnoreCase))
                        .Select(n => new AsnEncodedData(n.Oid, n.RawData))
                        .Select(n => n.Format(true))
                        .FirstOrDefault();

            if (data != null)
            {
                var items = data.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

                foreach (var item in items)
                {
                    // A line is added only when it starts with the prefix and has a non-empty
                    // value after it.
                    var collection = Regex.Match(item, @"^DNS Name=(.*)").Groups;

                    if (collection.Count > 0 && !String.IsNullOrEmpty(collection[1].Value))
                    {
                        hostNameDetected.Add(collection[1].Value);
                    }

                    collection = Regex.Match(item, @"^IP Address=(.*)").Groups;

                    if (collection.Count > 0 && !String.IsNullOrEmpty(collection[1].Value))
                    {
                        hostNameDetected.Add(collection[1].Value);
                    }

                }
            }
            return hostNameDetected;
        }


        public static bool IsSelfSigned(this X509Certificate2 cert)
        {
            // Compares the encoded subject and issuer names byte for byte; the signature is not
            // checked.
            return cert.SubjectName.RawData.SequenceEqual(cert.IssuerName.RawData);
        }

        public static string Shorten(this string value, int length)
        {
            try
            {
                if (string.IsNullOrEmpty(value)) return value;
                // "abcdef" with length 3 gives "abc".
                return (value.Length > length) ? value.Substring(0, length) : value;
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new SSystemException(string.Format("IndexOutOfRangeException: {0}, Value {1}, shorten to {2}", ex.Message, value, length));
            }
        }
    }
}

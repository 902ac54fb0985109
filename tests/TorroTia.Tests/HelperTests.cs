/*
 * Unit tests that fix the behaviour of the static helpers: number and name validation, building
 * and matching vanity LIKE patterns, host name normalization, and reading phone firmware headers.
 * Each fact calls the helpers directly with literal inputs and checks return values, out
 * parameters or thrown exceptions. The tests share no state. Only the firmware tests use the
 * private builder, which lays out a 64-byte header by hand.
 */
using System;
using System.Net;
using System.Text;
using TorroTia.Helpers;
using Xunit;

namespace TorroTia.Tests
{
    public class HelperTests
    {
        [Fact]
        public void NumberHelperChecksAndCleansNumbers()
        {
            // A leading plus sign counts as a non-digit, so only bare digit strings pass.
            Assert.True(NumberHelper.IsDigitsOnly("0441234"));
            Assert.False(NumberHelper.IsDigitsOnly("+41"));
            // The canonical form needs the leading plus and no separators, so both the spaced form
            // and the form without a plus fail.
            Assert.True(NumberHelper.IsNumberCanonical("+4144"));
            Assert.False(NumberHelper.IsNumberCanonical("+41 44"));
            Assert.False(NumberHelper.IsNumberCanonical("4144"));
            // The scheme is written in upper case here and still passes, so the SIP check does not
            // depend on letter case.
            Assert.True(NumberHelper.IsNumberSipUri("SIP:anna@pbx.example"));
            Assert.False(NumberHelper.IsNumberSipUri("+4144"));
            // Spaces and parentheses are dropped while the plus sign and digits stay, so "+41 (44)
            // 12" becomes "+414412".
            Assert.Equal("+414412", NumberHelper.removeNonValidChars("+41 (44) 12"));
        }

        [Fact]
        public void NumberHelperChecksNamesAndSipUserIds()
        {
            // A space is allowed in a name but a pipe character makes it invalid.
            Assert.True(NumberHelper.IsNameValid("Anna Muster"));
            Assert.False(NumberHelper.IsNameValid("Anna|Muster"));
            // SIP user ids accept dots but reject a space, an at sign, a tab and a non-ASCII
            // letter.
            Assert.True(NumberHelper.IsSipUserIdValid("anna.muster"));
            Assert.False(NumberHelper.IsSipUserIdValid("anna muster"));
            Assert.False(NumberHelper.IsSipUserIdValid("anna@pbx"));
            Assert.False(NumberHelper.IsSipUserIdValid("anna\tmuster"));
            Assert.False(NumberHelper.IsSipUserIdValid("j\u00f6rg"));
        }

        [Fact]
        public void VanityFilterMatchesLettersOfTheKeys()
        {
            // Each digit expands to a LIKE character class with the letters of its phone key plus
            // the digit itself, and a trailing % makes it a prefix match: "2" gives [abcä2] and
            // "3" gives [def3].
            string filter = NumberHelper.GetVanitySQLFilter("23");
            Assert.Equal("[abcä2][def3]%", filter);
            // A key without letters stays as the digit, and the result still holds a single %.
            Assert.Equal("1%", NumberHelper.GetVanitySQLFilter("1%"));
            // Empty input gives an empty filter, not a lone "%".
            Assert.Equal("", NumberHelper.GetVanitySQLFilter(""));
            // "Beat" matches because B falls in the first class and e in the second, so the match
            // ignores case. "Anna" fails at its second letter. The digits "23" match their own
            // classes.
            Assert.True(NumberHelper.IsSqlLikeMatch("Beat", filter));
            Assert.True(NumberHelper.IsSqlLikeMatch("23", filter));
            Assert.False(NumberHelper.IsSqlLikeMatch("Anna", filter));
            // An underscore stands for exactly one character of any kind, here the dot.
            Assert.True(NumberHelper.IsSqlLikeMatch("a.c", "a_c"));
        }

        [Fact]
        public void NameHelperReplacesNotAllowedChars()
        {
            // Colon, question mark and backslash are each replaced by an underscore.
            Assert.Equal("a_b_c_d", NameHelper.RemoveNotAllowedChars("a:b?c\\d"));
            // Null passes through as null instead of throwing.
            Assert.Null(NameHelper.RemoveNotAllowedChars(null));
            Assert.True(NameHelper.ContainsNotAllowedChars("a@b"));
            Assert.False(NameHelper.ContainsNotAllowedChars("a.b"));
            Assert.False(NameHelper.ContainsNotAllowedChars(""));
        }

        [Fact]
        public void NormalizeHostNameMapsTheLocalHostToLocalhost()
        {
            // The empty name, the machine name in upper case, and both loopback addresses all
            // become "localhost", so the machine-name comparison ignores case.
            Assert.Equal("localhost", Host.NormalizeHostName(""));
            Assert.Equal("localhost", Host.NormalizeHostName(Environment.MachineName.ToUpper()));
            Assert.Equal("localhost", Host.NormalizeHostName("127.0.0.1"));
            Assert.Equal("localhost", Host.NormalizeHostName("::1"));
            // Names and addresses that do not belong to this host come back unchanged.
            Assert.Equal("pbx.example", Host.NormalizeHostName("pbx.example"));
            Assert.Equal("10.99.99.99", Host.NormalizeHostName("10.99.99.99"));
            // Every address that DNS gives for this machine's own name must also map to localhost,
            // so this check depends on the host's DNS setup.
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                Assert.Equal("localhost", Host.NormalizeHostName(address.ToString()));
        }

        /// <summary>
        /// Lays out the header as 64 zero bytes, with the phone id in ASCII from offset 32 and the
        /// version from offset 48. An id longer than 16 bytes runs into the version field, and a
        /// version longer than 16 bytes makes CopyTo throw.
        /// </summary>
        private static byte[] UnifyHeader(string phoneId, string version)
        {
            byte[] header = new byte[64];
            Encoding.ASCII.GetBytes(phoneId).CopyTo(header, 32);
            Encoding.ASCII.GetBytes(version).CopyTo(header, 48);
            return header;
        }

        [Fact]
        public void UnifyFirmwareInfoNarrowsThePhoneByFileName()
        {
            string phoneId, version;
            Assert.True(FirmwareHelper.GetUnifyFirmwareInfo("OS_40_V3.bin", UnifyHeader("OpenStage40", "V3 R5.2"), out phoneId, out version));
            Assert.Equal("OpenStage40", phoneId);
            Assert.Equal("V3 R5.2", version);

            // The model number in the file name decides the phone id, even when the header names
            // another model. The 20E name keeps its suffix instead of being cut down to 20.
            FirmwareHelper.GetUnifyFirmwareInfo("OS_15_V3.bin", UnifyHeader("OpenStage40", "V3"), out phoneId, out version);
            Assert.Equal("OpenStage15", phoneId);
            FirmwareHelper.GetUnifyFirmwareInfo("OS_20E_V3.bin", UnifyHeader("OpenStage40", "V3"), out phoneId, out version);
            Assert.Equal("OpenStage20E", phoneId);
            FirmwareHelper.GetUnifyFirmwareInfo("OS_20_V3.bin", UnifyHeader("OpenStage40", "V3"), out phoneId, out version);
            Assert.Equal("OpenStage20", phoneId);
            FirmwareHelper.GetUnifyFirmwareInfo("OS_60_V3.bin", UnifyHeader("OpenStage80", "V3"), out phoneId, out version);
            Assert.Equal("OpenStage60", phoneId);
            // A file name without a recognised model pattern raises ArgumentException rather than
            // returning false.
            Assert.Throws<ArgumentException>(() => FirmwareHelper.GetUnifyFirmwareInfo("fw.bin", UnifyHeader("OpenStage40", "V3"), out phoneId, out version));
        }

        [Fact]
        public void UnifyFirmwareInfoRefusesEmptyOrForeignHeaders()
        {
            string phoneId, version;
            // An empty id, an empty version, or an id without the expected prefix all give false.
            Assert.False(FirmwareHelper.GetUnifyFirmwareInfo("OS_40.bin", UnifyHeader("", "V3"), out phoneId, out version));
            Assert.False(FirmwareHelper.GetUnifyFirmwareInfo("OS_40.bin", UnifyHeader("OpenStage40", ""), out phoneId, out version));
            Assert.False(FirmwareHelper.GetUnifyFirmwareInfo("OS_40.bin", UnifyHeader("Phone40", "V3"), out phoneId, out version));
            // On refusal the out phone id is the empty string, not null.
            Assert.Equal("", phoneId);
            // A header shorter than 64 bytes throws instead of returning false.
            Assert.Throws<ArgumentException>(() => FirmwareHelper.GetUnifyFirmwareInfo("OS_40.bin", new byte[63], out phoneId, out version));

            Exception exception;
            // The Try variant catches the ArgumentException from the bad file name, returns false
            // and hands the exception back through its out parameter.
            Assert.False(FirmwareHelper.TryGetUnifyFirmwareInfo("fw.bin", UnifyHeader("OpenStage80", "V3"), out phoneId, out version, out exception));
            Assert.IsType<ArgumentException>(exception);
        }

        [Fact]
        public void CloudConnectorBoxFirmwareVersionIsReadBeforeTheColon()
        {
            string phoneId, version;
            // The version comes from the firmware_version element of the XML that stands before
            // the first colon. The phone id is a fixed value and does not come from the file name.
            byte[] header = Encoding.ASCII.GetBytes("<box><firmware_version>2.4.1</firmware_version></box>:rest of the image");
            Assert.True(FirmwareHelper.GetCloudConnectorBoxFirmwareInfo("box.img", header, out phoneId, out version));
            Assert.Equal("VelvodexConnect100", phoneId);
            Assert.Equal("2.4.1", version);

            // XML without a firmware_version element gives false.
            Assert.False(FirmwareHelper.GetCloudConnectorBoxFirmwareInfo("box.img", Encoding.ASCII.GetBytes("<box><name>x</name></box>:"), out phoneId, out version));
            // Text with no colon at all throws.
            Assert.Throws<ArgumentException>(() => FirmwareHelper.GetCloudConnectorBoxFirmwareInfo("box.img", Encoding.ASCII.GetBytes("<box/>"), out phoneId, out version));
        }

        [Fact]
        public void PhoneIdFromLogoFilename()
        {
            // Only logo files map to a phone id, and only for some model numbers. A non-logo file,
            // or a logo file for model 20, gives the empty string.
            Assert.Equal("OpenStage60", FirmwareHelper.GetPhoneIdFromLogoFilename("OS_60_Logo.png"));
            Assert.Equal("", FirmwareHelper.GetPhoneIdFromLogoFilename("OS_60_Ring.wav"));
            Assert.Equal("", FirmwareHelper.GetPhoneIdFromLogoFilename("OS_20_Logo.png"));
        }
    }
}

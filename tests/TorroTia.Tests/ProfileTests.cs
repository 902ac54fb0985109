/*
 * Tests how profiles are built from XML strings and then narrowed. Number format profiles carry
 * inbound and outbound replacement lists. Provider profiles get their class from a type name.
 * System version objects are compared by their two numbers. One shared XML constant feeds the
 * number format tests, and the other tests build their input inline.
 */
using TorroTia;
using TorroTia.Exceptions;
using TorroTia.Profiles;
using Xunit;

namespace TorroTia.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// The inbound list has two items plus a Comment element that must be skipped. The outbound
        /// list has one item without restrictions and two items that differ only in area code, so
        /// filtering by area code has something to drop.
        /// </summary>
        private const string NumberFormats =
            "<sp:NumberFormatProfile xmlns:sp=\"urn:profiles\" id=\"ch\" name=\"Switzerland\">" +
            "<sp:Inbound>" +
            "<sp:ReplacementItem Prefix=\"0041\" ReplacementString=\"0\" CountryCodeRestriction=\"41\"/>" +
            "<sp:ReplacementItem Prefix=\"0049\" ReplacementString=\"0\" CountryCodeRestriction=\"49\"/>" +
            "<sp:Comment/>" +
            "</sp:Inbound>" +
            "<sp:Outbound>" +
            "<sp:ReplacementItem Prefix=\"112\" ReplacementString=\"112\" IsEmergencyCall=\"false\"/>" +
            "<sp:ReplacementItem Prefix=\"0\" ReplacementString=\"+4144\" CountryCodeRestriction=\"41\" AreaCodeRestriction=\"44\"/>" +
            "<sp:ReplacementItem Prefix=\"0\" ReplacementString=\"+4131\" CountryCodeRestriction=\"41\" AreaCodeRestriction=\"31\"/>" +
            "</sp:Outbound>" +
            "</sp:NumberFormatProfile>";

        [Fact]
        public void NumberFormatProfileIsParsedAndFiltered()
        {
            NumberFormatProfile profile = NumberFormatProfile.CreateProfileObject(NumberFormats);
            Assert.Equal("ch", profile.ProfileID);
            Assert.Equal("Switzerland", profile.Name);
            // Only ReplacementItem elements are counted, so the Comment element does not add a
            // third inbound entry.
            Assert.Equal(2, profile.InboundReplacements.Length);
            Assert.Equal(3, profile.OutboundReplacements.Length);
            Assert.True(profile.OutboundReplacements[0].IsEmergencyCall);
            // A missing CountryCodeRestriction attribute reads as an empty string.
            Assert.Equal("", profile.OutboundReplacements[0].CountryCode);

            // Filtering by country 41 and area 44 keeps inbound 0041 and drops 0049. On the
            // outbound side it keeps the unrestricted 112 and +4144 and drops +4131. Order and the
            // profile id are kept.
            NumberFormatProfile zurich = profile.Filter("41", "44");
            Assert.Equal("ch", zurich.ProfileID);
            Assert.Equal(new[] { "0041" }, System.Array.ConvertAll(zurich.InboundReplacements, r => r.Prefix));
            Assert.Equal(new[] { "112", "+4144" }, System.Array.ConvertAll(zurich.OutboundReplacements, r => r.ReplacementString));

            // Cutting the XML before the Outbound element leaves OutboundReplacements null rather
            // than empty, and Filter still works in that case.
            NumberFormatProfile inboundOnly = NumberFormatProfile.CreateProfileObject(NumberFormats.Substring(0, NumberFormats.IndexOf("<sp:Outbound>")) + "</sp:NumberFormatProfile>");
            Assert.Null(inboundOnly.OutboundReplacements);
            Assert.Equal(new[] { "0041" }, System.Array.ConvertAll(inboundOnly.Filter("41", "44").InboundReplacements, r => r.Prefix));
        }

        [Fact]
        public void NumberFormatProfileRefusesNullAndTwoNodes()
        {
            // Null input and text with two top-level nodes (a comment followed by an element) both
            // raise SArgumentException.
            Assert.Throws<SArgumentException>(() => NumberFormatProfile.CreateProfileObject(null));
            Assert.Throws<SArgumentException>(() => NumberFormatProfile.CreateProfileObject("<!-- c --><p id=\"a\" name=\"b\"/>"));
        }

        [Fact]
        public void ProviderProfileTypeDecidesTheClass()
        {
            const string element = "<sp:Provider xmlns:sp=\"urn:profiles\" id=\"p1\" name=\"Carrier\">" +
                "<sp:NumberFormats outbound_called=\"E164\" inbound_calling=\"National\"/></sp:Provider>";
            // The type name is matched regardless of case, as the lower-case gateway name shows,
            // and the SIP provider, SIP gateway and both named type constants all produce
            // SipProviderProfile.
            foreach (string type in new[] { "SIPProviderProfile", "sipgatewayprofile", ProviderProfile.BotLinkProfileType, ProviderProfile.MsTeamsProfileType })
                Assert.IsType<SipProviderProfile>(ProviderProfile.CreateProfileObject(type, element));

            // Any other type name gives the base ProviderProfile, which reads id, name and number
            // format attributes from the element. An attribute that is absent reads as the empty
            // string.
            ProviderProfile other = ProviderProfile.CreateProfileObject("ISDNProfile", element);
            Assert.IsType<ProviderProfile>(other);
            Assert.Equal("p1", other.ProviderID);
            Assert.Equal("Carrier", other.Name);
            Assert.Equal("E164", other.outbound_called);
            Assert.Equal("National", other.inbound_calling);
            Assert.Equal("", other.outbound_calling);
        }

        [Fact]
        public void SystemVersionsCompareByNumbersAcrossSubclasses()
        {
            var db = new DBLayerVersion(2, 5);
            var ws = new WSLayerVersion(2, 5, new DBLayerVersion(9, 9));
            // Equals and GetHashCode look only at the two version numbers, so a WSLayerVersion
            // equals a DBLayerVersion with the same numbers even though it carries a different DB
            // version.
            Assert.True(db.Equals(ws));
            Assert.Equal(db.GetHashCode(), ws.GetHashCode());
            // 1.23 and 12.3 differ, so the two numbers are compared separately and not as joined
            // text.
            Assert.False(new SystemVersion(1, 23).Equals(new SystemVersion(12, 3)));
            Assert.Equal("Version:2.5", db.ToString());
            Assert.Equal("WS2_5", ws.getBindingPathFragment());
        }
    }
}

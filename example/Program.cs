// Calls the library as a back-end service would and prints what comes back.
using System;
using TorroTia.Exceptions;
using TorroTia.Globalization;
using TorroTia.Helpers;
using TorroTia.Profiles;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// The two outbound rules differ only in AreaCodeRestriction, 44 or 31, so the Filter call
        /// below has a rule to drop.
        /// </summary>
        private const string SwissProfile =
            "<sp:NumberFormatProfile xmlns:sp=\"urn:profiles\" id=\"ch\" name=\"Switzerland\">" +
            "<sp:Inbound><sp:ReplacementItem Prefix=\"0041\" ReplacementString=\"0\"/></sp:Inbound>" +
            "<sp:Outbound>" +
            "<sp:ReplacementItem Prefix=\"0\" ReplacementString=\"+4144\" CountryCodeRestriction=\"41\" AreaCodeRestriction=\"44\"/>" +
            "<sp:ReplacementItem Prefix=\"0\" ReplacementString=\"+4131\" CountryCodeRestriction=\"41\" AreaCodeRestriction=\"31\"/>" +
            "</sp:Outbound></sp:NumberFormatProfile>";

        public static void Main()
        {
            Console.WriteLine("OEM name: " + SResourceManager.Localize(SStringResources.OEMName));

            try
            {
                // The exception is thrown and caught at once only to print how a resource-based
                // message and its Localized flag come out.
                throw new STimeoutException(true, SMessageResources.OperationTimeout, "Login");
            }
            catch (SBaseException ex)
            {
                // The catch is on the base class, so GetType().Name shows which concrete exception
                // arrived.
                Console.WriteLine("{0}: {1} (localized: {2})", ex.GetType().Name, ex.Message, ex.Localized);
            }

            NumberFormatProfile zurich = NumberFormatProfile.CreateProfileObject(SwissProfile).Filter("41", "44");
            foreach (NumberReplacement outbound in zurich.OutboundReplacements)
                Console.WriteLine("Profile {0}, area 44: outbound prefix {1} becomes {2}", zurich.Name, outbound.Prefix, outbound.ReplacementString);

            // The input keeps the plus sign, spaces and parentheses, so the printout shows what
            // removeNonValidChars leaves before the canonical check.
            string number = NumberHelper.removeNonValidChars("+41 (44) 555 12 12");
            Console.WriteLine("Number {0} is canonical: {1}", number, NumberHelper.IsNumberCanonical(number));
        }
    }
}

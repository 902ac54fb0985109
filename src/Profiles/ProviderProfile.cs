/*
 * Builds provider profiles from XML, reading id and name from the root and four optional number
 * format attributes from the first sp:NumberFormats element. CreateProfileObject picks the
 * concrete type from a type name that it compares case-insensitively.
 */
using System;
using System.Xml;
using TorroTia.Exceptions;

namespace TorroTia.Profiles
{
    /// <summary>
    /// ProviderProfile. This base class is for SIP provider profiles.
    /// </summary>
    public class ProviderProfile:Profile
    {
        public string ProviderID;
        public string Name;

		/// <summary>
		/// These stay "" when sp:NumberFormats or the matching attribute is absent.
		/// </summary>
		public string outbound_called = "";
		public string outbound_calling = "";
		public string inbound_called = "";
		public string inbound_calling = "";

        public const string BotLinkProfileType = "BotLinkProfile";
        
        public const string MsTeamsProfileType = "MsTeamsProfile";

        internal ProviderProfile(string elementText):base(elementText)
        {
            ProviderID = node.Attributes["id"].Value;
            Name = node.Attributes["name"].Value;

			// The qualified name is searched across the whole document, so the element may sit at
			// any depth but must use the sp prefix.
			XmlNodeList NumberFormatsList = doc.GetElementsByTagName("sp:NumberFormats");

			if (NumberFormatsList.Count > 0)
			{
				XmlNode formats = NumberFormatsList[0];

				if (formats.Attributes.GetNamedItem("outbound_called") != null)
					outbound_called = formats.Attributes["outbound_called"].Value;
						
				if (formats.Attributes.GetNamedItem("outbound_calling") != null)
					outbound_calling = formats.Attributes["outbound_calling"].Value;

				if (formats.Attributes.GetNamedItem("inbound_called") != null)
					inbound_called = formats.Attributes["inbound_called"].Value;

				if (formats.Attributes.GetNamedItem("inbound_calling") != null)
					inbound_calling = formats.Attributes["inbound_calling"].Value;
			}
        }

        public static ProviderProfile CreateProfileObject(string ElementType, string Element)
        {
            // SIPProviderProfile, SIPGatewayProfile, BotLinkProfile and MsTeamsProfile all yield a
            // SipProviderProfile; a null ElementType throws on ToLower.
            if (ElementType.ToLower().Equals("SIPProviderProfile".ToLower()))
                return new SipProviderProfile(Element);
            else if (ElementType.ToLower().Equals("SIPGatewayProfile".ToLower()))
                return new SipProviderProfile(Element);
            else if (ElementType.ToLower().Equals(BotLinkProfileType.ToLower()))
                return new SipProviderProfile(Element);
            else if (ElementType.ToLower().Equals(MsTeamsProfileType.ToLower()))
                return new SipProviderProfile(Element);
            // Any other type name falls back to the base ProviderProfile, which has only the
            // shared fields.
            return new ProviderProfile(Element);
        }
    }
}

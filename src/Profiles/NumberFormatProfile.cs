/*
 * Parses a number format profile from XML into inbound and outbound lists of prefix replacement
 * rules, each of which can be restricted to a country code and an area code. The parsing
 * constructor reads id and name from the root element, then reads the replacement items under the
 * first sp:Inbound and the first sp:Outbound element. Filter then yields a copy that holds only
 * the rules that apply to a given country and area code.
 */
using System;
using System.Xml;
using System.Collections;
using TorroTia.Exceptions;

namespace TorroTia.Profiles
{
	/// <summary>
	/// One replacement rule; CountryCode and AreaCode hold "" when unrestricted, as
	/// ParseReplacement sets them.
	/// </summary>
	public class NumberReplacement
	{
		private string m_Prefix;
		private string m_ReplacementString;
        private string m_CountryCode;
        private string m_AreaCode;
        private bool m_IsEmergencyCall;

		public string Prefix
		{
			get { return m_Prefix; }
            set { m_Prefix = value; }
		}

		public string ReplacementString
		{
			get { return m_ReplacementString; }
            set { m_ReplacementString = value; }
        }

        public string CountryCode
        {
            get { return m_CountryCode; }
            set { m_CountryCode = value; }
        }

        public string AreaCode
        {
            get { return m_AreaCode; }
            set { m_AreaCode = value; }
        }

        public bool IsEmergencyCall
        {
            get { return m_IsEmergencyCall; }
            set { m_IsEmergencyCall = value; }
        }
    }

	public class NumberFormatProfile: Profile
	{
        public string ProfileID;
        public string Name; 
		/// <summary>
		/// Each array stays null when its sp:Inbound or sp:Outbound element is absent; Filter
		/// treats null as empty.
		/// </summary>
		public NumberReplacement[] InboundReplacements;
		public NumberReplacement[] OutboundReplacements;
        
		/// <summary>
		/// Leaves doc and node null; Filter uses this constructor for copies that need no XML.
		/// </summary>
		internal NumberFormatProfile():base()
		{}

		internal NumberFormatProfile(string elementText):base(elementText)
		{
            // A missing id or name attribute makes Value throw a NullReferenceException.
            ProfileID = node.Attributes["id"].Value;
            Name = node.Attributes["name"].Value;

			// Matches the qualified name across the whole document, so the prefix must be exactly
			// sp, and only the first match is used.
			XmlNodeList NumberFormatsList = doc.GetElementsByTagName("sp:Inbound");

			if(NumberFormatsList.Count > 0)
            {
				XmlNode InboundNode = NumberFormatsList[0];
                ArrayList InboundItems = ReplacementItems(InboundNode);
                InboundReplacements = new NumberReplacement[InboundItems.Count];
                int index = 0;
                foreach (XmlNode ItemNode in InboundItems)
                {
                    InboundReplacements[index++] = ParseReplacement(ItemNode);
                }
            }

            NumberFormatsList = doc.GetElementsByTagName("sp:Outbound");

            if (NumberFormatsList.Count > 0)
            {
                XmlNode OutboundNode = NumberFormatsList[0];
                ArrayList OutboundItems = ReplacementItems(OutboundNode);
                OutboundReplacements = new NumberReplacement[OutboundItems.Count];
                int index = 0;
                foreach (XmlNode ItemNode in OutboundItems)
                {
                    OutboundReplacements[index++] = ParseReplacement(ItemNode);
                }
            }
        }

        /// <summary>
        /// Keeps a rule when each of its restrictions is empty or equals the argument by ordinal,
        /// case-sensitive comparison, and preserves rule order. For example, a rule restricted to
        /// country "49" with no area code survives Filter("49", "711") but not Filter("41", "711").
        /// The copy gets new arrays that are never null, but it shares the same NumberReplacement
        /// objects.
        /// </summary>
        public NumberFormatProfile Filter(string CountryCode, string AreaCode)
        {
            NumberFormatProfile copy = new NumberFormatProfile();
            copy.Name = this.Name;
            copy.ProfileID = this.ProfileID;

            System.Collections.Generic.List<NumberReplacement> outReplItems = new System.Collections.Generic.List<NumberReplacement>();
            System.Collections.Generic.List<NumberReplacement> inReplItems = new System.Collections.Generic.List<NumberReplacement>();

            // Outbound
            foreach (NumberReplacement Repl in OutboundReplacements ?? new NumberReplacement[0])
			{
                if (Repl.CountryCode == "" || Repl.CountryCode.Equals(CountryCode))
                    if (Repl.AreaCode == "" || Repl.AreaCode.Equals(AreaCode))
				{
                    outReplItems.Add(Repl);
				}
            }
            copy.OutboundReplacements = outReplItems.ToArray();

            // Inbound
            foreach (NumberReplacement Repl in InboundReplacements ?? new NumberReplacement[0])
            {
                if (Repl.CountryCode == "" || Repl.CountryCode.Equals(CountryCode))
                    if (Repl.AreaCode == "" || Repl.AreaCode.Equals(AreaCode))
                {
                    inReplItems.Add(Repl);
                }
            }

            copy.InboundReplacements = inReplItems.ToArray();

            return copy;
        }

        private NumberReplacement ParseReplacement(XmlNode replacementNode)
        {
            NumberReplacement repl = new NumberReplacement();
            // Prefix and ReplacementString are required; a missing one throws on Value.
            repl.Prefix = replacementNode.Attributes["Prefix"].Value;
            repl.ReplacementString = replacementNode.Attributes["ReplacementString"].Value;
            if (replacementNode.Attributes.GetNamedItem("CountryCodeRestriction") != null)
                repl.CountryCode = replacementNode.Attributes["CountryCodeRestriction"].Value;
            else
                repl.CountryCode = "";
            if (replacementNode.Attributes.GetNamedItem("AreaCodeRestriction") != null)
                repl.AreaCode = replacementNode.Attributes["AreaCodeRestriction"].Value;
            else
                repl.AreaCode = "";

            // The attribute's presence alone sets the flag, so IsEmergencyCall="false" still
            // yields true.
            repl.IsEmergencyCall = replacementNode.Attributes.GetNamedItem("IsEmergencyCall") != null;
            return repl;
        }


        private ArrayList ReplacementItems(XmlNode node)
        {
            ArrayList items = new ArrayList();

            foreach (XmlNode Item in node.ChildNodes)
            {
                // Local names are compared case-insensitively, so any prefix is accepted, and only
                // direct children count.
                if (Item.LocalName.ToLower().Equals("ReplacementItem".ToLower()))
                    items.Add(Item);
            }

            return items;
        }

        public static NumberFormatProfile CreateProfileObject( string Element)
		{
			// Malformed XML passes this check and fails later, in the XmlDocument parse.
			if (Element == null)
			{
				throw new SArgumentException("Parameter Element: Null is not allowed");
			}
			return new NumberFormatProfile(Element);
		}

    }
}

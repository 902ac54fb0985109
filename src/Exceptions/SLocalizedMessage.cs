using System.Resources;
using System.Globalization;

using TorroTia.Globalization;
using TorroTia.Config;

namespace TorroTia.Exceptions
{
    /// <summary>
    /// This object contains only the message specific attributes.
    /// Use m_ResourceString to get the resource string from SMessageResources
    /// if available. m_Paramters contains insert values for the message according
    /// to the .NET format guidline.
    /// </summary>
    public class SLocalizedMessage
    {
        /// <summary>
        /// Contains a message resource that can be displayed by using the Message attribute.
        /// </summary>
        public string m_ResourceString;
        /// <summary>
        /// The parameters for the message
        /// </summary>
        public object[] m_Parameters;

        /// <summary>
        /// default constructor for serializing
        /// </summary>
        public SLocalizedMessage()
        {
            // The default constructor is used by the XML deserializer, which fills these fields
            // afterwards.
            m_ResourceString = null;
            m_Parameters = null;
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ResourceID">resource ID</param>
        /// <param name="parameters">message paramters</param>
        public SLocalizedMessage(SMessageResources ResourceID, object[] parameters)
        {
            // Stores the enum member name instead of the text, so the receiving side can look it
            // up in its own culture.
            m_ResourceString = ResourceID.ToString();
            m_Parameters = parameters;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ResourceString">resource string the shall be localized</param>
        /// <param name="parameters">message parameters</param>
        public SLocalizedMessage(string ResourceString, params object[] parameters)
        {
            m_ResourceString = ResourceString;
            m_Parameters = parameters;
        }


        /// <summary>
        /// Returns the localized message.<br />
        /// If a .NET Resource has been specified, then
        /// the Message contains the localized resource (depending
        /// on the Culture). Also the Format() method is executed
        /// depending on the Parameters given.
        /// </summary>
        public string Message
        {
            get
            {
                // The lookup runs each time Message is read, so the text follows Culture at read
                // time, not at throw time.
                string ret = rm.GetString(m_ResourceString, Culture);
                if (ret == null)
                {
                    // A missing key is used as the format string itself. m_Parameters must be a
                    // non-null array for string.Format here.
                    return string.Format(m_ResourceString, m_Parameters);
                }
                else
                    return string.Format(ret, m_Parameters);                
            }

        }

        /// <summary>
        /// gets the resource string
        /// </summary>
        public string ResourceString
        {
            get { return m_ResourceString; }
        }
        
        /// <summary>
        /// Reads the same resource table as SResourceManager, by name.
        /// </summary>
        static ResourceManager rm = new ResourceManager("TorroTia.Properties.Resources", 
                                                typeof(SConfigDataException).Assembly);


        /// <summary>
        /// Used static property for the culture name so all entire exception messages
        /// can be generated with the same culture
        /// </summary>
        public static CultureInfo Culture = new CultureInfo(LoadSettingsSync.GetSharedLibSettings().Culture);


    }

}

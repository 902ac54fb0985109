/*
 * SOAP headers: one carries the selected user name, the client version and the token; the
 * registration header holds one string.
 */
using System.Web.Services.Protocols;
using TorroTia.Globalization;

namespace TorroTia.Security
{
	// Generic Classes for ClientVersion and Login

    public class IpPbxSoapHeader  : SoapHeader
	{
		public string SelectedIpPbxUserName;
		public string ClientVersion;		
		public string[] PlainToken;	
	}

    public class IpPbxRegistrationSoapHeader : SoapHeader
    {
        public string nothing;
    }
}

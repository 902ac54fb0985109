/*
 * Serializable remote form of a SOAP security exception; CreateLocalException rebuilds an
 * SSoapSecurityException from this instance, and the internal constructor builds this form from
 * one.
 */
using System;
using System.Security.Authentication;
using System.Web.Services.Protocols;
using TorroTia.Exceptions.ClientExceptions;
using TorroTia.CLCommon;
using TorroTia.Security;
using TorroTia.Tracing;

namespace TorroTia.Exceptions
{
    #region SoapException

    [Serializable]
	public class SRemoteSoapSecurityException : SRemoteSecurityException
	{
		public SRemoteSoapSecurityException()
		{
		}

		internal SRemoteSoapSecurityException(SSoapSecurityException ex)
			: base(ex)
		{
		}

		public SRemoteSoapSecurityException(string message)
		{
			this.Message = message;
		}

		internal override SBaseException CreateLocalException()
		{
			return new SSoapSecurityException(this);
		}
	}

	#endregion
}

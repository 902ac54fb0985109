/*
 * Pairs a SOAP fault with the exception shown in its place. Message comes from the filtered
 * exception, and Source and StackTrace return null, so the fault's own details stay hidden.
 */
using System.Web.Services.Protocols;

namespace TorroTia.Exceptions.ClientExceptions
{
	internal class ClientFilterSoapException : SBaseException
	{
		protected SoapException soapException;
		protected SBaseException filteredException;

		public ClientFilterSoapException(SoapException soapException, SBaseException filteredException) : base("")
		{
			this.filteredException = filteredException;
			this.soapException = soapException;
		}

		public System.Web.Services.Protocols.SoapException SoapException
		{
			get
			{
				return this.soapException;
			}
		}

		public SBaseException FilteredException
		{
			get
			{
				return this.filteredException;
			}
		}

		public override string Message
		{
			get
			{
				// This reads filteredException, so the constructor needs a non-null one.
				return this.filteredException.Message;
			}
		}

		public override string Source
		{
			get
			{
				return null;
			}
			set
			{
				base.Source = value;
			}
		}

		public override string StackTrace
		{
			get
			{
				return null;
			}
		}
	}
}

/*
 * Transferable form of SSystemCodeException; CreateLocalException rebuilds it on the receiving
 * side as a code exception, not as a plain system exception.
 */
using System.Runtime.Serialization;

namespace TorroTia.Exceptions {
	[DataContract]
	public class SRemoteSystemCodeException : SRemoteSystemException {
		public SRemoteSystemCodeException():base() {}
		internal SRemoteSystemCodeException(SSystemCodeException ex) : base(ex) {}
		
		internal override SBaseException CreateLocalException()
		{
			return new SSystemCodeException(this);
		}
	}
}

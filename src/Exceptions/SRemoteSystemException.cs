/*
 * Transferable form of SSystemException; CreateLocalException rebuilds the local exception from
 * it.
 */
using System.Runtime.Serialization;

namespace TorroTia.Exceptions {
	[DataContract]
	public class SRemoteSystemException : SRemoteBaseException {
		public SRemoteSystemException():base() {}
		internal SRemoteSystemException(SSystemException ex):base(ex) {}
		internal override SBaseException CreateLocalException() {
			return new SSystemException(this);
		}
	}
}

/*
 * Data contract form of SSecurityException for sending across the service boundary;
 * CreateLocalException turns it back into a local SSecurityException.
 */
using System.Runtime.Serialization;

namespace TorroTia.Exceptions {
	[DataContract]
	public class SRemoteSecurityException:SRemoteBaseException {
		public SRemoteSecurityException():base() {}
		internal SRemoteSecurityException(SSecurityException ex):base(ex) {}
		internal override SBaseException CreateLocalException() {
			return new SSecurityException(this);
		}
	}
}

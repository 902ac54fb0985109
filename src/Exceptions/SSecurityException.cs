/*
 * Security exception that can cross the service boundary. GetRemoteException converts it to
 * SRemoteSecurityException for sending, and the internal constructor rebuilds it from one when it
 * is received. If the instance was itself built from a remote exception, GetRemoteException
 * returns that stored remote object instead of a new wrapper.
 */
using System;

namespace TorroTia.Exceptions {
	[Serializable]
	public class SSecurityException:SBaseException {
		internal SSecurityException(SRemoteSecurityException ex):base(ex) {}
		public SSecurityException(string message) : base(message) {}
		public SSecurityException(string message, bool localized) : base(message, localized) {}
		public SSecurityException(SMessageResources MessageResourceID, params object[] parameters):base(MessageResourceID, parameters) {}
		public SSecurityException(string message, Exception innerException):base(message, innerException) {}
		public SSecurityException(string message, Exception innerException, bool localized):base(message, innerException, localized) {}
		internal override SRemoteBaseException GetRemoteException() {
			if (isRemoteException) return remoteException;
			else return new SRemoteSecurityException(this);
		}
	}
}

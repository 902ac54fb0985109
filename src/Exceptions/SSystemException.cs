/*
 * General system exception that converts to SRemoteSystemException for sending and is rebuilt from
 * one by the internal constructor. An instance that came from a remote exception returns that same
 * remote object from GetRemoteException.
 */
using System;

namespace TorroTia.Exceptions {
	[Serializable]
	public class SSystemException : SBaseException {
		internal SSystemException(SRemoteSystemException ex):base(ex) {}
		public SSystemException(string message):base(message) {}
		public SSystemException(string message, bool localized) : base(message, localized) {}
		public SSystemException(string message, Exception innerException):base(message, innerException) {}
		public SSystemException(string message, Exception innerException, bool localized):base(message, innerException, localized) {}
		internal override SRemoteBaseException GetRemoteException() {
			if (isRemoteException) return remoteException;
			else return new SRemoteSystemException(this);
		}
	}
}

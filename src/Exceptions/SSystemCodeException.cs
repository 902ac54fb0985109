/*
 * System exception whose message is never localized, because Localized is always false. It
 * converts to and from SRemoteSystemCodeException, and reuses the stored remote exception when it
 * came from one.
 */
using System;

namespace TorroTia.Exceptions
{
	[Serializable]
	public class SSystemCodeException : SSystemException
	{
		internal SSystemCodeException(SRemoteSystemCodeException ex) : base(ex)
		{
		}

		public SSystemCodeException(string message) : base(message)
		{
		}

		public SSystemCodeException(string message, Exception innerException) : base(message, innerException)
		{
		}

		internal override SRemoteBaseException GetRemoteException()
		{
			if (isRemoteException) return remoteException;
			return new SRemoteSystemCodeException(this);
		}

		public override bool Localized => false;
	}
}

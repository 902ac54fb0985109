/*
 * Transferable form of UserDbException. The error code, SQL error number and HResult are data
 * members, so they survive the transfer, and CreateLocalException copies them back into a new
 * UserDbException.
 */
using System.Runtime.Serialization;

namespace TorroTia.Exceptions {
	[DataContract]
	public class SRemoteUserDbException : SRemoteBaseException {
		/// <summary>
		/// Error code of the Userdb database error
		/// </summary>
		[DataMember]
		public UserDbException.Err ErrorCode;

		[DataMember]
		public int m_ErrorNumber;

		[DataMember]
		public int m_HResult;

		public SRemoteUserDbException() : base() {}

		internal SRemoteUserDbException(UserDbException ex) : base(ex) {
			ErrorCode = ex.ErrorCode;
			m_ErrorNumber = ex.ErrorNumber;
			m_HResult = ex.HResult;
		}

		internal override SBaseException CreateLocalException() {
			return new UserDbException(this);
		}
	}
}

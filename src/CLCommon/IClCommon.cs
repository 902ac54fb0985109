/*
 * Remote contract of the per-user helper; callers use CheckConnection to test whether it is
 * reachable.
 */
using System;
using TorroTia.Security;

namespace TorroTia.CLCommon
{
	public interface IClCommon
	{ 
		void CheckConnection();

		void Stop();
		
		void AddLogin(LoginData loginData);

		LoginData GetLogin(string server, string user);   

		void ClearLoginHistory();

		string GetPhoneBookNumber(IntPtr owner, LoginData loginData);
	}
}

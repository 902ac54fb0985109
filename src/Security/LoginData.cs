using System;

namespace TorroTia.Security
{
    /// <summary>
    /// One login of a user on a server. It crosses the IPC channel to the helper by value.
    /// </summary>
    [Serializable]
    public class LoginData
    {
        /// <summary>
        /// Server name.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// User name.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Password of the user.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Login type.
        /// </summary>
        public LoginType LoginType { get; set; }
    }
}

using System;

namespace TorroTia.Security
{
    /// <summary>
    /// Describes the login type for LoginData.
    /// </summary>
    [Serializable]
    public enum LoginType
    {
        /// <summary>
        /// LoginData is a local CDS user login.
        /// </summary>
        IpPbx,
        /// <summary>
        /// LoginData is a windows domain login.
        /// </summary>
        Windows,
        /// <summary>
        /// LoginData is a windows login of the current user, which has no expire time.
        /// </summary>
        WindowsCurrent
    }

    /// <summary>
    /// Contract for a class which caches logins.
    /// </summary>
    public interface ILoginHistory
    {
        /// <summary>
        /// Adds login.
        /// </summary>
        /// <param name="loginData">Login.</param>
        void AddLogin(LoginData loginData);

        /// <summary>
        /// Looks for login
        /// </summary>
        /// <param name="server">Server name.</param>
        /// <param name="user">User name.</param>
        /// <returns></returns>
        LoginData GetLogin(string server, string user);

        /// <summary>
        /// Clears all.
        /// </summary>
        void Clear();
    }
}

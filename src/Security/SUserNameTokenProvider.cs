using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace TorroTia.Security
{
    /// <summary>
    /// UsernameTokenProvider returning a fixed token
    /// </summary>
    public class SUserNameTokenProvider : UsernameTokenProvider
    {
        /// <summary>
        /// The same token object is returned on every call; it is never copied or refreshed.
        /// </summary>
        private UsernameToken m_UserNameToken;

        /// <summary>
        /// Contructor
        /// </summary>
        public SUserNameTokenProvider(UsernameToken UserNameToken)
        {
            m_UserNameToken = UserNameToken;
        }

        /// <summary>
        /// Get the SecurityToken
        /// </summary>
        /// <returns>SecurityToken</returns>
        public override UsernameToken GetToken()
        {
            return m_UserNameToken;
        }

    }
}

/*
 * Authenticates users and builds their principals from an XML permissions file. It implements both
 * logon interfaces, so one object can serve as authenticator and authorizer for Logon.DoLogon.
 * Authenticate hashes the password and looks for a user element whose name and password attributes
 * both match. GetPrincipal reads the same user's roles attribute and splits it into role names.
 * Both methods load their file again on every call, so changes saved by XMLLogonUserManager take
 * effect at the next logon.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Xml;

namespace EVTADOR.Security
{
    public class XMLLogon : ILogonAuthenticator, ILogonAuthorizer
    {
        string authenticationURL;
        string authorizationURL;
        /// <summary>
        /// The {USERNAME} and {PASSWORD} placeholders are filled by plain text replacement.
        /// Subclasses may set other queries that use the same placeholders.
        /// </summary>
        protected string authenticationQuery  = "//permissions/users/user[@name=\"{USERNAME}\" and @password=\"{PASSWORD}\"]";
        protected string authorizationQuery   = "//permissions/users/user[@name=\"{USERNAME}\"]/@roles";

        /// <summary>
        /// Authenticate and Authorize a user from a single XML file(URL)
        /// </summary>
        /// <param name="userFileURL">A file on the local disk or a URL</param>
        public XMLLogon( string userFileURL )
        {
            if (userFileURL == null || userFileURL == String.Empty)
                throw new ArgumentNullException();

            authenticationURL = userFileURL;
            authorizationURL  = userFileURL;
        }

        /// <summary>
        /// Authenticate and Authorize a user from two XML file(URLs)
        /// </summary>
        /// <param name="authenticationURL">A file on the local disk or a URL for authentication</param>
        /// <param name="authorizationURL">A file on the local disk or a URL for authorization</param>
        public XMLLogon( string authenticationURL, string authorizationURL )
        {
            if (authenticationURL == null || authenticationURL == String.Empty)
                throw new ArgumentNullException();
            if (authorizationURL  == null || authorizationURL == String.Empty)
                throw new ArgumentNullException();

            this.authenticationURL = authenticationURL;
            this.authorizationURL  = authorizationURL;

        }

        private string CreateAuthenticationQuery(string userName, string password)
        {
            // The name sits between double quotes in the XPath, so a name containing one is
            // refused as a failed logon. The password is not tested because, once hashed, it is
            // Base64 text, which holds no quotes.
            if (userName != null && userName.IndexOf('"') >= 0)
                throw new AuthenticationException( "Authentication failed");

            StringBuilder sb = new StringBuilder(authenticationQuery);
            sb.Replace("{USERNAME}", userName);
            sb.Replace("{PASSWORD}", password);

            return sb.ToString();

        }

        private string CreateAuthorizationQuery(string userName)
        {
            if (userName != null && userName.IndexOf('"') >= 0)
                throw new AuthorizationException( "Authorization Failed" );

            StringBuilder sb = new StringBuilder(authorizationQuery);
            sb.Replace("{USERNAME}", userName);
            return sb.ToString();
        }

        /// <summary>
        /// The string is turned into UTF-16 bytes, hashed with MD5 and Base64-encoded into 24
        /// characters. XMLLogonUserManager stores passwords through this method, so both sides
        /// compare equal hashes. A null argument throws.
        /// </summary>
        public static string Hash(string data)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] bytes = encoding.GetBytes( data );

            //MD5CryptoServiceProvider MD5 is a one way Hash
            //You cannot UnHash a value encoded with this method
            return Convert.ToBase64String( new MD5CryptoServiceProvider().ComputeHash(bytes) );
        }

        #region ILogonAuthenticator Members
        public IIdentity Authenticate(string userName, string password)
        {
            password = Hash( password );

            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(authenticationURL );
            }
            catch( Exception e )
            {
                // Load errors become an AuthenticationException that carries only the original
                // message.
                throw new AuthenticationException( e.Message);
            }

            string authQuery = CreateAuthenticationQuery(userName, password);

            if (document.SelectSingleNode(authQuery) == null)
            {
                throw new AuthenticationException( "Authentication failed");
            }

            return new GenericIdentity( userName, "XML" );
        }

        #endregion

        #region ILogonAuthorizer Members

        public IPrincipal GetPrincipal(IIdentity identity)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load( authorizationURL);
            }
            catch( Exception e )
            {
                throw new AuthorizationException( e.Message );
            }

            string authQuery = CreateAuthorizationQuery( identity.Name );

            XmlNode role =  document.SelectSingleNode( authQuery );
            if ( role == null )
            {
                throw new AuthorizationException( "Authorization Failed" );
            }

            // The roles attribute is comma-separated and each part is trimmed, so "Manager, User"
            // gives Manager and User. An empty attribute gives a single empty role name.
            string[] rolesforUser = role.Value.Split(',');
            for (int i=0; i<rolesforUser.Length; i++)
                rolesforUser[i] = rolesforUser[i].Trim();
            
            return new GenericPrincipal( identity, rolesforUser);
        }

        #endregion
    }
}

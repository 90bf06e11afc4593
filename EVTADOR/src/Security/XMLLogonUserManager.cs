/*
 * Maintains the XML permissions file that XMLLogon reads. Users with hashed passwords and
 * comma-separated roles sit under permissions/users. Resources with an id, roles and a name child
 * sit under permissions/resources. Every method first gets the document through
 * GetLoadedXmlDocument and reads or changes it, and the write methods save the whole document back
 * to UserFileURL. With caching on, the first loaded document is reused by later calls until
 * UserFileURL changes; otherwise the file is read again on every call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace EVTADOR.Security
{
    public class XMLLogonUserManager
    {
        string m_userFileURL;
        /// <summary>
        /// False unless the three-argument constructor sets it, so by default no document is kept
        /// between calls.
        /// </summary>
        bool m_cacheDocument;
        XmlDocument m_cachedDocument;

        /// <summary>
        /// Authenticate and Authorize a user from a single XML file(URL)
        /// </summary>
        public XMLLogonUserManager()
        {
        }

        /// <summary>
        /// Authenticate and Authorize a user from a single XML file(URL)
        /// </summary>
        /// <param name="userFileURL">A file on the local disk or a URL</param>
        public XMLLogonUserManager(string userFileURL)
        {
            this.m_userFileURL= userFileURL;
        }

        /// <summary>
        /// Authenticate and Authorize a user from a single XML file(URL)
        /// </summary>
        /// <param name="userFileURL">A file on the local disk or a URL</param>
        /// <param name="cacheDocument">Cache or Don't XmlDocument in Memory</param>
        public XMLLogonUserManager( string userFileURL, bool cacheDocument )
        {
            this.m_userFileURL = userFileURL;
            this.m_cacheDocument = cacheDocument;
        }

        private XmlDocument GetLoadedXmlDocument()
        {
            // An empty or unset path stops every operation here, so after the parameterless
            // constructor UserFileURL must be set first.
            if (m_userFileURL == null || m_userFileURL == String.Empty)
                throw new ArgumentNullException("UserFileURL can not be null or empty.");

            if (m_cachedDocument != null)
                return m_cachedDocument;

            XmlDocument doc = new XmlDocument();

            // load up the xml only if the file exists or a URL is given
            try
            {
                // Loading is tried only for an existing file or an absolute URI. Otherwise the
                // document stays empty and receives a skeleton with users and resources sections.
                // Later SelectSingleNode calls on those paths rely on that skeleton.
                if (File.Exists(m_userFileURL) || Uri.IsWellFormedUriString(m_userFileURL, UriKind.Absolute))
                    doc.Load( m_userFileURL);
            }
            catch (FileNotFoundException)
            {
                // if not found, it means permissions haven't been set yet, very first time running.
            }

            // make sure we got something.  This will take care of files not found.
            if (doc.DocumentElement == null)
            {
                try
                {
                    doc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<permissions>\r\n<users>\r\n</users>\r\n<resources>\r\n</resources>\r\n</permissions>");
                }
                catch (XmlException)
                {
                }
            }

            // With caching on, this instance, even a new skeleton, is the one that every later
            // call edits and saves.
            if (m_cacheDocument)
                m_cachedDocument = doc;
            return doc;
        }

        /// <summary>
        /// Quotes a value as an XPath string literal so a name or id cannot end the predicate
        /// early. Single quotes are used when the value has none, and double quotes when it has no
        /// double quotes. Otherwise concat splits the value around each single quote, so a'b"c
        /// becomes concat('a',"'",'b"c'). Null becomes ''.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null)
                value = String.Empty;
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Create a new user for the system
        /// </summary>
        public void AddUser(string userName, string password, string[] roles)
        {
            XmlDocument document = GetLoadedXmlDocument();

            XmlElement newUser = document.CreateElement("user");
            newUser.SetAttribute("name", userName);
            // The password is stored through XMLLogon.Hash and the roles are joined with commas.
            // This matches how XMLLogon compares passwords and splits roles.
            newUser.SetAttribute("password", XMLLogon.Hash( password ) );
            newUser.SetAttribute("roles", String.Join(",", roles) );
            document.SelectSingleNode("//permissions/users").AppendChild( newUser );

            document.Save( m_userFileURL );
        }

        /// <summary>
        /// Remove a user identified by that username
        /// </summary>
        public void RemoveUser(string userName)
        {
            XmlDocument document = GetLoadedXmlDocument();

            // The Administrator account cannot be removed. The comparison is case-sensitive.
            if (String.Compare( userName,"Administrator", false, CultureInfo.InvariantCulture ) ==0 )
                throw new InvalidOperationException( "Can't delete the Administrator account." );

            XmlNode user = document.SelectSingleNode("//permissions/users/user[@name=" + XPathLiteral(userName) + "]" );
            // A missing user gives ArgumentOutOfRangeException, the same as in both UpdateUser
            // overloads.
            if (user == null)
                throw new ArgumentOutOfRangeException("User not found.");
            document.SelectSingleNode("//permissions/users") .RemoveChild( user );

            document.Save( m_userFileURL );
        }

        /// <summary>
        /// Change the Password for a user
        /// </summary>
        public void UpdateUser(string userName, string newPassword, string[] newRoles)
        {
            XmlDocument document = GetLoadedXmlDocument();

            XmlNode user = document.SelectSingleNode("//permissions/users/user[@name=" + XPathLiteral(userName) + "]" );
            if (user == null)
                throw new ArgumentOutOfRangeException("User not found.");
            // Both attributes are read through the indexer, so a user element lacking either one
            // throws NullReferenceException. Elements written by AddUser always have both.
            user.Attributes["password"].InnerText = XMLLogon.Hash( newPassword );
            user.Attributes["roles"].InnerText = String.Join(",", newRoles);

            document.Save( m_userFileURL );
        }

        /// <summary>
        /// Change the Roles for a user
        /// </summary>
        public void UpdateUser(string userName, string[] newRoles)
        {
            XmlDocument document = GetLoadedXmlDocument();
            XmlNode user = document.SelectSingleNode("//permissions/users/user[@name=" + XPathLiteral(userName) + "]" );
            if (user == null)
                throw new ArgumentOutOfRangeException("User not found.");
            user.Attributes["roles"].InnerText = String.Join(",", newRoles);
            document.Save( m_userFileURL );
        }

        /// <summary>
        /// Get the Roles currently assigned to this resource
        /// </summary>
        public string[] GetRolesForResource(string resourceID)
        {
            XmlDocument document = GetLoadedXmlDocument();

            string searchQuery = "//permissions/resources/resource[@id=" + XPathLiteral(resourceID) + "]";
            XmlNode node = document.SelectSingleNode( searchQuery );
            if (node == null)
                throw new ArgumentOutOfRangeException("Resource ID not found.");
            // Role names are split on commas without trimming, unlike XMLLogon.GetPrincipal, so
            // any spaces in the attribute stay in the names.
            return node.Attributes["roles"].InnerText.Split(',');
        }

        public string[] GetRolesForResource(string resourceID, out string resourceName)
        {
            XmlDocument document = GetLoadedXmlDocument();

            string searchQuery = "//permissions/resources/resource[@id=" + XPathLiteral(resourceID) + "]";
            XmlNode node = document.SelectSingleNode( searchQuery );
            if (node == null)
                throw new ArgumentOutOfRangeException("Resource ID not found.");

            string[] roles = node.Attributes["roles"].InnerText.Split(',');

            // The resource name is the text of the first child node, which AddRolesForResource
            // writes as a name element. A resource with no children gives an empty name.
            if (node.HasChildNodes == false)
            {
                resourceName = "";
                return roles;
            }

            resourceName = node.ChildNodes[0].InnerText;
            return roles;
        }

        /// <summary>
        /// Add a resource that can be assigned roles
        /// </summary>
        public void AddRolesForResource(string resourceID, string resourceName, string[] roles)
        {
            // All three arguments are checked before the file is loaded, so bad input never
            // touches the file.
            if (resourceID == null || resourceID == String.Empty)
                throw new ArgumentNullException("ResourceID can not be null or empty");
            if (resourceName == null || resourceName == String.Empty)
                throw new ArgumentNullException("Resource Name can not be null or empty");
            if (roles == null || roles.Length == 0)
                throw new ArgumentNullException("The roles list can not be null or empty");

            XmlDocument document = GetLoadedXmlDocument();

            // create a new resource node
            XmlElement newResource = document.CreateElement("resource");
            // For id Reports, name Reports viewer and roles Manager and User, this builds a
            // resource element with id="Reports" and roles="Manager,User", plus a child name
            // element holding Reports viewer.
            newResource.SetAttribute("id", resourceID);
            newResource.SetAttribute("roles", String.Join(",", roles));

            XmlElement name = document.CreateElement("name");
            name.InnerText = resourceName;
            newResource.AppendChild( name );

            document.SelectSingleNode("//permissions/resources").AppendChild( newResource );

            document.Save( m_userFileURL );
        }

        /// <summary>
        /// Modify the roles for the resource
        /// </summary>
        public void UpdateRolesForResource(string resourceID, string[] roles)
        {
            if (resourceID == null || resourceID == String.Empty)
                throw new ArgumentNullException("ResourceID can not be null or empty");
            if (roles == null || roles.Length == 0)
                throw new ArgumentNullException("The roles list can not be null or empty");

            XmlDocument document = GetLoadedXmlDocument();

            string searchQuery = "//permissions/resources/resource[@id=" + XPathLiteral(resourceID) + "]";
            // The node is cast to XmlElement so SetAttribute can be used, which also adds the
            // roles attribute if the element lacks one.
            XmlElement node = document.SelectSingleNode( searchQuery ) as XmlElement;
            if (node == null)
                throw new ArgumentOutOfRangeException("Resource ID not found.");
            node.SetAttribute("roles", String.Join(",", roles));

            document.Save( m_userFileURL );
        }

        public List<string> GetResourceIDList()
        {
            List<string> resources = new List<string>();

            XmlDocument document = GetLoadedXmlDocument();

            // get a list of all the nodes that describe permissionable resources
            XmlNodeList resourceNodes = document.SelectNodes("//permissions/resources/resource");
            foreach (XmlNode node in resourceNodes)
            {
                // Each resource element must carry an id attribute, and one without it throws
                // NullReferenceException.
                string resourceID = node.Attributes[ "id" ].Value;
                resources.Add( resourceID );
            }

            return resources;
        }

        #region Public Properties
        public string UserFileURL
        {
            get {return m_userFileURL;}
            set
            {
                m_userFileURL = value;
                // Dropping the cached document makes the next call load from the new path. Without
                // caching the field stays null anyway.
                if (m_cacheDocument)
                    m_cachedDocument = null;
            }
        }
        #endregion
    }
}

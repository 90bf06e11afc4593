using System;
using System.Globalization;
using EVTADOR.Threading;

namespace EVTADOR.Security
{
    public class Roles
    {
        private string[]  m_roles = new string[] {"Administrator", "Manager", "User"};
        // used for synchronizing role access and manipulation
        private object RoleLock = new object();

        public Roles()
        {
        }

        /// <summary>
        /// Lets subclasses replace the default role names.
        /// </summary>
        protected void SetRolesList(string[] newRoles)
        {
            m_roles = newRoles;
        }

        /// <summary>
        /// Case-insensitive with the invariant culture, so "manager" matches "Manager". A null
        /// testRole matches nothing.
        /// </summary>
        public bool IsRolePresent( string testRole )
        {
            using( TimedLock.Lock( RoleLock ) )
            {
                for (int i = 0; i< m_roles.Length; i++)
                    if (String.Compare(testRole, m_roles[i], true, CultureInfo.InvariantCulture) == 0)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Returns a copy, so callers can't alter the list used for later checks.
        /// </summary>
        public string[] GetRoles() 
        {
            // make a copy of the current list of roles
            // so can't edit it after we've security checked
            string[] roles = new string[m_roles.Length];
            using( TimedLock.Lock( RoleLock ) )
            {
                Array.Copy(m_roles, 0, roles, 0, m_roles.Length);
            }
            return roles;
        }
    }
}

/*
 * Turns raw activity inputs into directory connection settings: an LDAP path, a set of
 * authentication flags and, unless default credentials are meant, a username and password. The
 * constructor is the only place any property is set.
 */
using System;
using System.DirectoryServices;

namespace AutoMate.Plugins.ActiveDirectory.Constructs
{
    public class CredentialsConstruct
    {
        #region [ Properties ]

        public string LdapPath { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }

        public AuthenticationTypes AuthType { get; private set; }

        public bool IsDefault { get; private set; }

        #endregion

        #region [ Constructors ]

        public CredentialsConstruct(string ldapPath, string authType, string userName, string userPassword)
        {
            LdapPath = ldapPath;

            // With "Default" in any case, giving both username and password upgrades to "Secure".
            // If either is blank, IsDefault is set, AuthType stays at its zero value and no
            // credentials are stored.
            if (authType.Equals("Default", StringComparison.OrdinalIgnoreCase))
            {
                // Legacy activities supported username and password to be default if one or both of the inputs was blank
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(userPassword))
                    authType = "Secure";
                else
                    IsDefault = true;
            }

            if (!IsDefault)
            {
                // A comma-separated list such as "Secure,Sealing" is OR-ed into Secure | Sealing.
                // Names that fail to parse are silently skipped.
                var authenticationTypes = authType.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var authenticationType in authenticationTypes)
                {
                    AuthenticationTypes tempAuthType;
                    if (Enum.TryParse(authenticationType, true, out tempAuthType))
                        AuthType |= tempAuthType;
                }

                Username = userName;
                Password = userPassword;
            }
        }
        #endregion
    }
}

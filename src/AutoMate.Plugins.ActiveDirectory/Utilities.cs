/*
 * Builds the credentials part of an activity's description text.
 */
using System;

using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory
{
    public class Utilities
    {
        public static string GetCredentialsDescription(AmlParam p)
        {
            var authTypeValue = p.GetString("AUTHTYPE", "Default");
            // Follows the same default rule as CredentialsConstruct, but checks that both
            // parameters are present rather than non-empty. Without both, no credentials text is
            // shown.
            if (authTypeValue.Equals("Default", StringComparison.OrdinalIgnoreCase))
            {
                if (p.Has("USERNAME") && p.Has("PASSWORD"))
                    authTypeValue = "Secure";
                else
                    return string.Empty;
            }

            // The username and the resolved auth type name fill the resource template.
            var username = p.GetString("USERNAME");
            return string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, username, authTypeValue);
        }
    }
}

/*
 * Describes a directory user by its LDAP path, marked for serialization.
 */
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Plugins.ActiveDirectory.Data
{
    [SerializableClass]
    public class User
    {
        [SerializableProperty]
        public string Ldap { get; set; }
    }
}

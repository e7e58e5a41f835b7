/*
 * Holds the LDAP path of an object to delete. Load reads it from the LDAPPATH attribute of an
 * AmlParam after the base binder loads its own settings, and Save writes it back under the same
 * name.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class DeleteObjectBinder : CredentialBinder
    {
        private string _LDAPPath;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                // Each assignment raises a change notification, including the ones Load makes, so
                // bound views refresh after a load.
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }

        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);
        }
    }
}

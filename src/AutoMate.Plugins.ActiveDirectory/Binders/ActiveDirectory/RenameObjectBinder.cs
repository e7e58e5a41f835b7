/*
 * Binds a rename of one directory object: its path under LDAPPATH and its new name under
 * OBJECTNAME. Load reads both after the base binder, and Save writes both back with no defaults
 * omitted, so they always round-trip unchanged.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class RenameObjectBinder : CredentialBinder
    {        
        private string _LDAPPath;
        private string _Name;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }        

        public string Name
        {
            get => _Name;
            set
            {
                _Name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }
        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        /// <summary>
        /// The new name uses the OBJECTNAME attribute, the same name Load and Save use for it.
        /// </summary>
        public string RName => GenericBinder.GetString("OBJECTNAME", Name);
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
            Name = p.GetString("OBJECTNAME");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);
            p.Set("OBJECTNAME", Name);
        }
    }
}

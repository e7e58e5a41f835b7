/*
 * Binds a move of one directory object to a new parent. The object's path is stored under
 * LDAPPATHOBJECT and the destination path under LDAPPATHPARENT. Load reads both after the base
 * binder, and Save writes both back unconditionally.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class MoveObjectBinder : CredentialBinder
    {
        private string _LDAPPath;
        private string _NewLDAPPath;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }        

        public string NewLDAPPath
        {
            get => _NewLDAPPath;
            set
            {
                _NewLDAPPath = value;
                RaisePropertyChanged(nameof(NewLDAPPath));
            }
        }
        /// <summary>
        /// Each R property pairs its value with the same attribute name that Load and Save use for
        /// it.
        /// </summary>
        public string RLDAPPath => GenericBinder.GetString("LDAPPATHOBJECT", LDAPPath);
        public string RNewLDAPPath => GenericBinder.GetString("LDAPPATHPARENT", NewLDAPPath);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATHOBJECT");
            NewLDAPPath = p.GetString("LDAPPATHPARENT");

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATHOBJECT", LDAPPath);
            p.Set("LDAPPATHPARENT", NewLDAPPath);
        }
    }
}

/*
 * Binds an existence check that takes an LDAP path, an object kind and an object name. Load reads
 * the three attributes after the base binder, and Save writes them back. The object kind is kept
 * under ADOBJECT, left out on save when it is User and restored to User on load when missing.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class ObjectExistBinder : CredentialBinder
    {
        private string _LDAPPath;
        /// <summary>
        /// Named after its type ObjectType; inside this class, ObjectType.User in Load and Save
        /// still resolves to the enum member.
        /// </summary>
        private ObjectType _ObjectType;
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
        public ObjectType ObjectType
        {
            get => _ObjectType;
            set
            {
                _ObjectType = value;
                RaisePropertyChanged(nameof(ObjectType));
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
        public string RName => GenericBinder.GetString("OBJECTNAME", Name);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
            // An absent ADOBJECT gives ObjectType.User, the same default Save leaves out.
            ObjectType = p.GetEnum<ObjectType>("ADOBJECT", ObjectType.User);
            Name = p.GetString("OBJECTNAME");

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);

            // For example, a User kind writes no ADOBJECT, and the next Load again yields User;
            // any other kind is stored explicitly.
            if (this.ObjectType != ObjectType.User)
                p.Set("ADOBJECT", this.ObjectType);
            p.Set("OBJECTNAME", Name);            
        }
    }
}

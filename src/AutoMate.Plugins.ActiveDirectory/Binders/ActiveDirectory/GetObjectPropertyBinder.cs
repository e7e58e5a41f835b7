using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    /// <summary>
    /// Binds a property read that takes an LDAP path, a property kind, a property name and a result
    /// variable name. Load reads them after the base binder, and Save writes them back under the
    /// same attribute names. The property kind is kept under ADOBJECT; it is omitted on save when
    /// it is BuiltIn, and Load supplies BuiltIn when the attribute is absent.
    /// </summary>
    public class GetObjectPropertyBinder : CredentialBinder
    {
        private string _LDAPPath;
        /// <summary>
        /// Although named like an object type, this holds an ObjectPropertyType and is persisted
        /// under the ADOBJECT attribute.
        /// </summary>
        private ObjectPropertyType _ObjectTypeMode;
        private string _Name;
        private string _ResultVariable;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }

        public ObjectPropertyType ObjectTypeMode
        {
            get => _ObjectTypeMode;
            set
            {
                _ObjectTypeMode = value;
                RaisePropertyChanged(nameof(ObjectTypeMode));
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

        public string ResultVariable
        {
            get => _ResultVariable;
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged(nameof(ResultVariable));
            }
        }
        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        /// <summary>
        /// The property name is stored under PROPERTYNAME, not OBJECTNAME, and this pairs it with
        /// that attribute name.
        /// </summary>
        public string RName => GenericBinder.GetString("PROPERTYNAME", Name);
        public string RResultVariable => GenericBinder.GetString("RESULTVARIABLE", ResultVariable);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
            // A missing ADOBJECT attribute yields ObjectPropertyType.BuiltIn, the same value Save
            // treats as the default.
            ObjectTypeMode = p.GetEnum("ADOBJECT", ObjectPropertyType.BuiltIn);
            Name = p.GetString("PROPERTYNAME");
            ResultVariable = p.GetString("RESULTVARIABLE");

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);
            p.Set("PROPERTYNAME", Name);
            // Only non-BuiltIn kinds are written; a BuiltIn kind leaves ADOBJECT out, and the next
            // Load restores BuiltIn from the default.
            if (ObjectTypeMode != ObjectPropertyType.BuiltIn)
                p.Set("ADOBJECT", ObjectTypeMode);
            p.Set("RESULTVARIABLE", ResultVariable);
        }
    }
}

/*
 * Binds a property write that takes an LDAP path, a property kind, a property name and a property
 * value. Load reads the four attributes after the base binder, and Save writes them back under the
 * same names. The property kind is the only one with a default: it lives under ADOBJECT, is left
 * out on save when it is BuiltIn and is restored to BuiltIn on load when missing.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class SetObjectPropertyBinder : CredentialBinder
    {
        private string _LDAPPath;
        private string _PropertyName;
        /// <summary>
        /// Persisted under the ADOBJECT attribute even though it holds an ObjectPropertyType.
        /// </summary>
        private ObjectPropertyType _ObjectPropertyType;
        private string _PropertyValue;

        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }

        public string PropertyName
        {
            get => _PropertyName;
            set
            {
                _PropertyName = value;
                RaisePropertyChanged(nameof(PropertyName));
            }
        }

        public ObjectPropertyType ObjectPropertyType
        {
            get => _ObjectPropertyType;
            set
            {
                _ObjectPropertyType = value;
                RaisePropertyChanged(nameof(ObjectPropertyType));
            }
        }

        public string PropertyValue
        {
            get => _PropertyValue;
            set
            {
                _PropertyValue = value;
                RaisePropertyChanged(nameof(PropertyValue));
            }
        }
        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        public string RPropertyName => GenericBinder.GetString("PROPERTYNAME", PropertyName);
        public string RPropertyValue => GenericBinder.GetString("PROPERTYVALUE", PropertyValue);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
            // A missing ADOBJECT attribute yields ObjectPropertyType.BuiltIn, the value Save
            // treats as the default.
            ObjectPropertyType = p.GetEnum<ObjectPropertyType>("ADOBJECT", ObjectPropertyType.BuiltIn);
            PropertyName = p.GetString("PROPERTYNAME");
            PropertyValue = p.GetString("PROPERTYVALUE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);
            
            // Only non-BuiltIn kinds are stored; saving BuiltIn writes no ADOBJECT, and Load
            // restores BuiltIn from the default.
            if (this.ObjectPropertyType != ObjectPropertyType.BuiltIn)
                p.Set("ADOBJECT", this.ObjectPropertyType);
            p.Set("PROPERTYNAME", PropertyName);
            // Name and value are written unconditionally, so empty strings are saved as they are.
            p.Set("PROPERTYVALUE", PropertyValue);
        }
    }
}

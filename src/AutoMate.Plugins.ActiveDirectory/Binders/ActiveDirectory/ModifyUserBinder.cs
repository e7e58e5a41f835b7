/*
 * Binds a user change: the user's LDAP path, the action, a new name for renames and a new password
 * for resets. Load reads the action first, because the action decides which of the other values
 * are read. Save follows the same rules, writing the new name only for Rename and the password
 * only for ResetPassword, through the base binder's password-field helpers.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class ModifyUserBinder : CredentialBinder
    {
        private string _LDAPPath;
        private UserAction _UserAction;
        private string _Name;
        /// <summary>
        /// Holds the value that LoadPasswordField returned and that Save passes to
        /// SetPasswordField.
        /// </summary>
        private string _ResetPassword;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }

        public UserAction UserAction
        {
            get => _UserAction;
            set
            {
                _UserAction = value;
                RaisePropertyChanged(nameof(UserAction));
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

        public string ResetPassword
        {
            get => _ResetPassword;
            set
            {
                _ResetPassword = value;
                RaisePropertyChanged(nameof(ResetPassword));
            }
        }
        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        public string RName => GenericBinder.GetString("NEWUSERNAME", Name);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("LDAPPATH");
            // A missing ACTION attribute means Enable, which Save therefore does not write.
            UserAction = p.GetEnum<UserAction>("ACTION", UserAction.Enable);
            // The new name is read only for Rename; for other actions Name keeps its earlier
            // value.
            if (this.UserAction == UserAction.Rename)
            {
                Name = p.GetString("NEWUSERNAME");
            }
            if (this.UserAction == UserAction.ResetPassword)
            {
                string newPassword = p.GetString("NEWPASSWORD");
                // An empty or missing NEWPASSWORD leaves ResetPassword unchanged; otherwise
                // LoadPasswordField turns the stored string into the value kept here.
                if (!string.IsNullOrEmpty(newPassword))
                    ResetPassword = this.LoadPasswordField(p, newPassword, context);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("LDAPPATH", LDAPPath);

            // Omitting Enable stays consistent with Load, which supplies Enable when ACTION is
            // absent.
            if (this.UserAction != UserAction.Enable)
            {
                p.Set("ACTION", this.UserAction);
            }

            if (this.UserAction == UserAction.Rename)
            {
                p.Set("NEWUSERNAME", Name);
            }

            if (this.UserAction == UserAction.ResetPassword)
            {
                // With no password entered, NEWPASSWORD is not written at all, so an empty field
                // never replaces a stored one through this call.
                if (!string.IsNullOrEmpty(this.ResetPassword))
                    this.SetPasswordField(p, this.ResetPassword, "NEWPASSWORD", context);
            }
        }
    }
}

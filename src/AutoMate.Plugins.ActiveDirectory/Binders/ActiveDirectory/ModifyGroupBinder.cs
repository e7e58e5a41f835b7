/*
 * Binds a group change: the group path, the action to take, a new name for renames and a list of
 * users for adding or removing members. Load fills all fields and replaces the user list with the
 * User objects stored in the AmlParam. Save writes only what the chosen action uses, so a rename
 * saves the new name while adding or removing saves the user list and the LDAPPATH value.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;
using AutoMate.Plugins.ActiveDirectory.Data;
using System.Collections.ObjectModel;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class ModifyGroupBinder : CredentialBinder
    {
        private string _LDAPPath;
        private GroupAction _GroupAction;
        private string _Name;
        /// <summary>
        /// Loaded from and saved to the LDAPPATH attribute, while the group path itself uses the
        /// GROUP attribute.
        /// </summary>
        private string _CommonName;
        public ModifyGroupBinder()
        {
            // Created here so Load can clear and refill it without a null check.
            UserAttribute = new ObservableCollection<User>();
        }

        /// <summary>
        /// Holds the users that Save stores as child objects of the AmlParam for AddUser and
        /// RemoveUser.
        /// </summary>
        public ObservableCollection<User> UserAttribute { get; set; }

        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }

        public GroupAction GroupAction
        {
            get => _GroupAction;
            set
            {
                _GroupAction = value;
                RaisePropertyChanged(nameof(GroupAction));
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

        public string CommonName
        {
            get => _CommonName;
            set
            {
                _CommonName = value;
                RaisePropertyChanged(nameof(CommonName));
            }
        }
        public string RLDAPPath => GenericBinder.GetString("GROUP", LDAPPath);
        public string RName => GenericBinder.GetString("NEWGROUPNAME", Name);        

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("GROUP");
            // A missing ACTION attribute means AddUser, the value Save leaves unwritten.
            GroupAction = p.GetEnum<GroupAction>("ACTION", GroupAction.AddUser);
            Name = p.GetString("NEWGROUPNAME");
            // All four values are read whatever the action, so fields the action does not use may
            // still hold loaded data.
            CommonName = p.GetString("LDAPPATH");

            // Clearing first makes the list match the stored User objects exactly instead of
            // adding to earlier entries.
            this.UserAttribute.Clear();
            foreach (User user in p.GetObjects<User>())
                this.UserAttribute.Add(user);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("GROUP", LDAPPath);

            if (GroupAction != GroupAction.AddUser)
            {
                p.Set("ACTION", GroupAction);
            }

            // Rename saves only the new group name; actions other than Rename, AddUser and
            // RemoveUser write nothing past GROUP and ACTION.
            if (GroupAction == GroupAction.Rename)
            {
                p.Set("NEWGROUPNAME", Name);
            }
            else if (GroupAction == GroupAction.AddUser || GroupAction == GroupAction.RemoveUser)
            {
                // With an empty list, any User objects already in the AmlParam are left untouched
                // rather than removed.
                if (UserAttribute.Count > 0)
                {
                    // Existing objects are removed before the current list is added, so saving
                    // twice does not duplicate users.
                    p.RemoveObjects();
                    p.AddObjects<User>(this.UserAttribute);
                }

                // An empty or null CommonName leaves the LDAPPATH attribute unwritten.
                if (!string.IsNullOrEmpty(this.CommonName))
                {
                    p.Set("LDAPPATH", this.CommonName);
                }
            }
        }
    }
}

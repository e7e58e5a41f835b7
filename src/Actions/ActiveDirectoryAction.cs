/*
 * Registers the Active Directory action. The class attributes supply its help id, resource-based
 * title, description and keywords, license data, tag and default activity. The ActionInfo
 * overrides supply a passphrase string, the list of errors the action can raise, and the fixed
 * order of its fourteen activities. Each override builds or returns its value on the spot and
 * keeps no state, so this class does not depend on the order in which they are called.
 */
using AutoMate.Core.Interfaces;
using AutoMate.Core.ActivityFramework.Attributes;
using AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;
using AutoMate.Core.ActivityFramework;
using System;
using System.Collections.Generic;
using AutoMate.Resources.Plugins.ActiveDirectory;


namespace AutoMate.Plugins.ActiveDirectory.Actions
{
    /// <summary>
    /// The Resource properties name entries on R, which is given as ResourceClass. DefaultActivity
    /// is CreateUserActivity, which is also the first entry in GetActivityOrder, so the default and
    /// the head of the list agree.
    /// </summary>
    [ActionMetadata(HelpId = 100100, TitleResource = "ActionTitleActiveDirectory", 
    DescriptionResource = "ActionDescriptionActiveDirectory1", KeywordsResource = "KeywordsActiveDirectory",
        ResourceClass = typeof(R), LicenseId = "97C387AE-5FC2-481C-9B88-3EF382466D03", Category = ActionCategory.Automate,
        LicenseNeeded = LicenseType.NetLibrary)]
    [Action(Tag = "amactivedirectory", DefaultActivity = typeof(CreateUserActivity))]
    public class ActiveDirectoryAction : ActionInfo
    {
        /// <summary>
        /// Returns the same compiled-in literal on every call, so every installation of this build
        /// shares one value.
        /// </summary>
        public override string CryptPassphrase
        {
            get
            {
                return "<crypt-passphrase>";
            }
        }

        /// <summary>
        /// Fills the caller's list in place. Base declarations come first, then one
        /// ActivityException for each Active Directory error code paired with its R message, then
        /// four generic exceptions. Fifteen of the sixteen ActiveDirectoryErrors values are added
        /// here; InvalidLDAPATH is not among them.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            // Calling base first puts the inherited declarations ahead of the plugin's own
            // entries; leaving out this call would drop them from the list.
            base.DeclareExceptions(exceptions);
            // Each code is paired with the R message of the matching name, so a new
            // ActiveDirectoryErrors value needs its own line here to be listed.
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.ActiveDirectoryFailed, R.ErrorActiveDirectoryFailed));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.UnAuthorized, R.ErrorUnAuthorized));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.AccessDenied, R.ErrorAccessDenied));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.InvalidFilter, R.ErrorInvalidFilter));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.ADObjectAlreadyExist, R.ErrorADObjectAlreadyExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.ADObjectDoesNotExist, R.ErrorADObjectDoesNotExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.GroupAlreadyExist, R.ErrorGroupAlreadyExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.GroupDoesNotExist, R.ErrorGroupDoesNotExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.PasswordNotMatchPolicy, R.ErrorPasswordNotMatchPolicy));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.PropertyDoesNotExist, R.ErrorPropertyDoesNotExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.PropertyDoesNotExistOrSet, R.ErrorPropertyDoesNotExistOrSet));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.UserAlreadyExist, R.ErrorUserAlreadyExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.UserAlreadyMemberOfGroup, R.ErrorUserAlreadyMemberOfGroup));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.UserDoesNotExist, R.ErrorUserDoesNotExist));
            exceptions.Add(new ActivityException(ActiveDirectoryErrors.UserNotMemberOfGroup, R.ErrorUserNotMemberOfGroup));

            // Unlike the entries above, these four are built with no code or message arguments.
            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());            
        }
        /// <summary>
        /// Returns a new array on each call. It holds fourteen activity types: user activities
        /// first, then group activities, then generic object operations, ending with getting and
        /// setting a property. A new activity type shows up in this list only if it is added here.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new[] {  typeof(CreateUserActivity),       
                            typeof(ModifyUserActivity),                            
                            typeof(CreateGroupActivity),                            
                            typeof(ModifyGroupActivity),                            
                            typeof(GetGroupMembersActivity),                            
                            typeof(ListObjectPathActivity),                            
                            typeof(GetObjectPathActivity),                            
                            typeof(GetObjectDatasetActivity),                            
                            typeof(CreateObjectActivity),                            
                            typeof(DeleteObjectActivity),                            
                            typeof(MoveObjectActivity),                            
                            typeof(RenameObjectActivity),                            
                            typeof(GetObjectPropertyActivity),                            
                            typeof(SetObjectPropertyActivity)
                         };

        }
      
    }
}

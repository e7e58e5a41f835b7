/*
 * Five Active Directory step types are declared here, and each pairs an attribute-declared binder
 * with a DescribeStep override that turns the binder's settings into readable step text. Each
 * DescribeStep reads values from its binder, formats them into a resource string from R and
 * appends the result to the supplied builder. A second, shared credentials sentence is appended
 * only when a user name is set. No directory call is made anywhere in these classes; they only
 * describe steps.
 */
using AutoMate.Core.ActivityFramework;
using AutoMate.Core.ActivityFramework.Attributes;
using AutoMate.Plugins.ActiveDirectory.Actions;
using AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;
using AutoMate.Resources.Plugins.ActiveDirectory;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;

namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory
{
    /// <summary>
    /// The attributes tie this class to SetObjectPropertyBinder, to the legacy action tag
    /// AMSETADPROPERTY and to the resource keys for its label, title, category and keywords in R.
    /// </summary>
    [ActivityMetadata(
   ResourceClass = typeof(R), LabelResource = "ActivityLabelActiveDirectorySetObjectProperty",
   TitleResource = "ActivityTitleActiveDirectorySetObjectProperty", CategoryResource = "CategoryObject",
   KeywordsResource = "KeywordsActiveDirectorySetObjectProperty", HelpId = 100114
   )]
    [LegacyActivity(ActionTag = "AMSETADPROPERTY")]
    [Activity(Id = "set_object_property", BelongsTo = typeof(ActiveDirectoryAction),
     BinderType = typeof(SetObjectPropertyBinder))]
    public class SetObjectPropertyActivity : ActivityInfo
    {
        /// <summary>
        /// Writes one sentence naming the object path, property and value, then an optional
        /// credentials sentence.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var details = args.Builder;
            // The `as` cast gives null for any other binder type, and the next property read would
            // then throw, so args.Binder must be a SetObjectPropertyBinder.
            var binder = args.Binder as SetObjectPropertyBinder;
            var objLdapPath = binder.LDAPPath;
            var propertyName = binder.PropertyName;
            var propertyValue = binder.PropertyValue;
            // Placeholders fill by position: {0} gets the LDAP path, {1} the property name and {2}
            // the value, so reordering these arguments changes the text.
            details.Append(string.Format(R.ActivitySDActiveDirectorySetObjectProperty, objLdapPath,
                                                propertyName, propertyValue));
            var authType = binder.AuthType;
            var adUserName = binder.UserName;
            // A null or empty user name appends nothing further. Otherwise the user name and auth
            // type fill the shared credentials format; no other credential field is read here.
            if (!string.IsNullOrEmpty(adUserName))
                details.Append(string.Format(R.ActivitySDActiveDirectoryCredentials, adUserName,
                                                    authType));
        }
    }

    [ActivityMetadata(
    ResourceClass = typeof(R), LabelResource = "ActivityLabelActiveDirectoryListObjectPath",
    TitleResource = "ActivityTitleActiveDirectoryListObjectPath", CategoryResource = "CategoryObject",
    KeywordsResource = "KeywordsActiveDirectoryListObjectPath", HelpId = 100109
    )]
    [LegacyActivity(ActionTag = "AMGETADOBJECTSLIST")]
    [Activity(Id = "list_object_path", BelongsTo = typeof(ActiveDirectoryAction),
     BinderType = typeof(ListObjectPathBinder))]
    public class ListObjectPathActivity : ActivityInfo
    {
        /// <summary>
        /// Describes the list step by its target dataset alone, plus the same optional credentials
        /// sentence.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var details = args.Builder;
            var binder = args.Binder as ListObjectPathBinder;
            var dataset = binder.Dataset;
            // Only the dataset name is passed, so the format string can use just one placeholder.
            details.Append(string.Format(R.ActivitySDActiveDirectoryListObjectPath, dataset));
            var authType = binder.AuthType;
            var adUserName = binder.UserName;
            if (!string.IsNullOrEmpty(adUserName))
                details.Append(string.Format(R.ActivitySDActiveDirectoryCredentials, adUserName,
                                        authType));
        }
    }


    [ActivityMetadata(
   ResourceClass = typeof(R), LabelResource = "ActivityLabelActiveDirectoryGetObjectPath",
   TitleResource = "ActivityTitleActiveDirectoryGetObjectPath", CategoryResource = "CategoryObject",
   KeywordsResource = "KeywordsActiveDirectoryGetObjectPath", HelpId = 100107
   )]
    [LegacyActivity(ActionTag = "AMGETADOBJECT")]
    [Activity(Id = "get_object_path", BelongsTo = typeof(ActiveDirectoryAction),
     BinderType = typeof(GetObjectPathBinder))]
    public class GetObjectPathActivity : ActivityInfo
    {
        /// <summary>
        /// Names the searched object, its type mode and the variable that receives the path.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var details = args.Builder;
            var binder = args.Binder as GetObjectPathBinder;
            var adObject = binder.Name;
            var resVarName = binder.ResultVariable;
            var objectType = binder.ObjectTypeMode;
            // The argument order is object name, object type mode, then result variable, which
            // must match the placeholder order in the resource string.
            details.Append(string.Format(R.ActivitySDActiveDirectoryGetObjectPath, adObject, objectType,
                                                resVarName));
            var authType = binder.AuthType;
            var adUserName = binder.UserName;
            if (!string.IsNullOrEmpty(adUserName))
                details.Append(string.Format(R.ActivitySDActiveDirectoryCredentials, adUserName,
                                                    authType));
        }
    }

    [ActivityMetadata(
  ResourceClass = typeof(R), LabelResource = "ActivityLabelActiveDirectoryGetObjectDataset",
  TitleResource = "ActivityTitleActiveDirectoryGetObjectDataset", CategoryResource = "CategoryObject",
  KeywordsResource = "KeywordsActiveDirectoryGetObjectDataset", HelpId = 100106
  )]
    [LegacyActivity(ActionTag = "AMCREATEADPROPERTYDATASET")]
    [Activity(Id = "get_object_dataset", BelongsTo = typeof(ActiveDirectoryAction),
     BinderType = typeof(GetObjectDatasetBinder))]
    public class GetObjectDatasetActivity : ActivityInfo
    {
        /// <summary>
        /// Names the dataset that will be filled and the LDAP path it is read from.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var details = args.Builder;
            var binder = args.Binder as GetObjectDatasetBinder;
            var objLdapPath = binder.LDAPPath;
            var resDataset = binder.Dataset;
            // The dataset comes before the LDAP path here, the reverse of the group-members step,
            // so each resource string has its own placeholder order.
            details.Append(string.Format(R.ActivitySDActiveDirectoryGetObjectDataset, resDataset,
                                                objLdapPath));
            var authType = binder.AuthType;
            var adUserName = binder.UserName;
            if (!string.IsNullOrEmpty(adUserName))
                details.Append(string.Format(R.ActivitySDActiveDirectoryCredentials, adUserName,
                                                    authType));
        }
    }

    [ActivityMetadata(
    ResourceClass = typeof(R), LabelResource = "ActivityLabelActiveDirectoryGetGroupMembers",
    TitleResource = "ActivityTitleActiveDirectoryGetGroupMembers", CategoryResource = "CategoryGroup",
    KeywordsResource = "KeywordsActiveDirectoryGetGroupMembers", HelpId = 100105
    )]
    [LegacyActivity(ActionTag = "AMGETGROUPMEMBERS")]
    [Activity(Id = "get_group_members", BelongsTo = typeof(ActiveDirectoryAction),
     BinderType = typeof(GetGroupMemberBinder))]
    public class GetGroupMembersActivity : ActivityInfo
    {
        /// <summary>
        /// Describes reading a group's members into a dataset, taking the group from its LDAP path.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var details = args.Builder;
            var binder = args.Binder as GetGroupMemberBinder;
            var objLdapPath = binder.LDAPPath;
            var resDataset = binder.Dataset;
            // Path fills {0} and dataset {1}; swapping them would put the dataset name where the
            // group path is expected.
            details.Append(string.Format(R.ActivitySDActiveDirectoryGetGroupMembers, objLdapPath,
                                                resDataset));
            var authType = binder.AuthType;
            var adUserName = binder.UserName;
            // With the user name "admin" and some auth type, a second formatted sentence follows
            // the first on the same builder; with "" the description ends after the first.
            if (!string.IsNullOrEmpty(adUserName))
                details.Append(string.Format(R.ActivitySDActiveDirectoryCredentials, adUserName,
                                                    authType));
        }
    }
}

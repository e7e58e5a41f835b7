/*
 * Builds the summary of a rename-object step. DescribeStep formats the object's LDAP path and its
 * new name into a localized template. It appends the user name and auth type only when a user name
 * is present.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "rename_object",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.RenameObjectBinder))]
[LegacyActivity(ActionTag = "AMRENAMEADOBJECT")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100113,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryRenameObject),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryRenameObject),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryRenameObject))]
public class RenameObjectActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.RenameObjectBinder)args.Binder;

        var ldap = info.LDAPPath;
        var name = info.Name;
        // The path is {0} and the new name is {1}. Both come from the binder, which must be a
        // RenameObjectBinder or the cast above throws.
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryRenameObject, ldap, name));

        var authType = info.AuthType;
        var userName = info.UserName;
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

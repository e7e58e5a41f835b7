/*
 * Builds the summary of a modify-user step. DescribeStep puts the chosen user action and the
 * user's LDAP path into a localized template. It adds the user name and auth type only when a user
 * name is present.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "modify_user",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.ModifyUserBinder))]
[LegacyActivity(ActionTag = "AMMODIFYADUSER")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100111,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryModifyUser),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryModifyUser),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryUser),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryModifyUser))]
public class ModifyUserActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.ModifyUserBinder)args.Binder;

        var ldap = info.LDAPPath;
        var action = info.UserAction;
        // The action is {0} and the path is {1}. The order follows the template's placeholders,
        // not the order the values are read.
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryModifyUser, action, ldap));

        var authType = info.AuthType;
        var userName = info.UserName;
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

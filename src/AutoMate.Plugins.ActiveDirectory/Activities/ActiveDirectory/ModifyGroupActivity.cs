/*
 * Builds the summary of a modify-group step. DescribeStep formats the chosen group action and the
 * LDAP path of the group into a localized template. It then appends a credentials clause when a
 * user name is set.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "modify_group",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.ModifyGroupBinder))]
[LegacyActivity(ActionTag = "AMMODIFYADGROUP")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100110,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryModifyGroup),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryModifyGroup),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryGroup),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryModifyGroup))]
public class ModifyGroupActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.ModifyGroupBinder)args.Binder;

        var ldap = info.LDAPPath;
        var action = info.GroupAction;
        // The action comes first as {0} and the path second as {1}. That is the reverse of the
        // order in which the two are read, so the resource template must match this order.
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryModifyGroup, action,ldap));

        var authType = info.AuthType;
        var userName = info.UserName;
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

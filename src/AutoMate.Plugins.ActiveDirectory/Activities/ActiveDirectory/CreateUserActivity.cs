/*
 * Builds the summary of a create-user step. DescribeStep formats the binder's logon name into a
 * localized template and appends a credentials clause only when a user name is set. The cast
 * requires a CreateUserBinder.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "create_user",
        BelongsTo = typeof(Actions.ActiveDirectoryAction),
        BinderType = typeof(Binders.ActiveDirectory.CreateUserBinder))]
[LegacyActivity(ActionTag = "CREATEADUSER")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100103,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryCreateUser),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryCreateUser),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryUser),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryCreateUser))]
public class CreateUserActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.CreateUserBinder)args.Binder;

        // The summary is keyed on UserLogon, not on a display or object name.
        var logon = info.UserLogon;
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCreateUser, logon));

        var authType = info.AuthType;
        var userName = info.UserName;
        if (!string.IsNullOrEmpty(userName))
        {
            sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

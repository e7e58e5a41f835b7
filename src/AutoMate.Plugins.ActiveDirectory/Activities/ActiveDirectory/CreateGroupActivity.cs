/*
 * Builds the text summary of a create-group step. DescribeStep formats the binder's group name
 * into a localized template and appends a credentials clause only when a user name is set. The
 * attributes give the id, legacy tag, binder class and resource keys.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "create_group",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.CreateGroupBinder))]
[LegacyActivity(ActionTag = "CREATEADGROUP")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100101,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryCreateGroup),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryCreateGroup),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryGroup),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryCreateGroup))]
public class CreateGroupActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        // This is a direct cast, so a binder of any other type throws InvalidCastException.
        // BinderType above names the same class.
        var info = (Binders.ActiveDirectory.CreateGroupBinder)args.Binder;

        var name = info.Name;
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCreateGroup, name));

        var authType = info.AuthType; 
        var userName = info.UserName;
        // A null or empty user name skips the whole clause, so the auth type is never shown on its
        // own.
        if (!string.IsNullOrEmpty(userName))
        {
            sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }

        
    }
}

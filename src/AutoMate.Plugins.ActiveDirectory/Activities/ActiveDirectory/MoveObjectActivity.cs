/*
 * Builds the summary of a move-object step. DescribeStep formats the current and new LDAP paths
 * into a localized template. It then appends a credentials clause when a user name is set.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "move_object",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.MoveObjectBinder))]
[LegacyActivity(ActionTag = "AMMOVEADOBJECT")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100112,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryMoveObject),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryMoveObject),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryMoveObject))]
public class MoveObjectActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.MoveObjectBinder)args.Binder;

        var ldap = info.LDAPPath;
        var new_ldap = info.NewLDAPPath;
        // The source path is {0} and the destination path is {1}. Swapping them would make the
        // summary describe the move in the wrong direction.
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryMoveObject, ldap, new_ldap));

        var authType = info.AuthType;
        var userName = info.UserName;
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

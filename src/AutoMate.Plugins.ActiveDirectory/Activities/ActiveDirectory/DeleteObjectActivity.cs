/*
 * Builds the summary of a delete-object step. DescribeStep formats the target LDAP path into a
 * localized template and then, if a user name is present, adds a clause with that user and the
 * auth type.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "delete_object",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.DeleteObjectBinder))]
[LegacyActivity(ActionTag = "AMDELETEADOBJECT")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100104,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryDeleteObject),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryDeleteObject),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryDeleteObject))]
public class DeleteObjectActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.DeleteObjectBinder)args.Binder;

        var ldap = info.LDAPPath;
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryDeleteObject, ldap));

        var authType = info.AuthType;
        var userName = info.UserName;
        // The credentials clause is appended after the path text. It is left out entirely for a
        // null or empty user name, whatever AuthType holds.
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

/*
 * Builds the summary of a create-object step. DescribeStep puts the object name and type into a
 * localized template, then adds the user name and auth type when a user name is present. The
 * binder must be a CreateObjectBinder.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "create_object",
        BelongsTo = typeof(Actions.ActiveDirectoryAction),
        BinderType = typeof(Binders.ActiveDirectory.CreateObjectBinder))]
[LegacyActivity(ActionTag = "AMCREATEADOBJECT")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100102,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryCreateObject),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryCreateObject),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryCreateObject))]
public class CreateObjectActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        var info = (Binders.ActiveDirectory.CreateObjectBinder)args.Binder;

        var name = info.Name;
        var type = info.ObjectSlimType;
        // Name goes into {0} and the ObjectSlimType enum into {1}. string.Format renders the enum
        // through ToString, so the summary shows the member name.
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCreateObject, name, type));

        var authType = info.AuthType;
        var userName = info.UserName;
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

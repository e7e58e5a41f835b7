/*
 * Produces the step description for the check of whether a directory object exists. It appends the
 * object name and type through a resource format string, then a credentials clause with user name
 * and authentication type only when a user name is given.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "adobjectexist",
    Type = ActivityType.Action,
    BinderType = typeof(Binders.ActiveDirectory.ObjectExistBinder))]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 1003109,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryObjectExist),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryObjectExist),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryObjectExist),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject))]
public class ObjectExistActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        var sb = args.Builder;
        var info = (Binders.ActiveDirectory.ObjectExistBinder)args.Binder;

        var name = info.Name;
        var type = info.ObjectType;
        
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryObjectExist, name, type));

        var authType = info.AuthType;
        var userName = info.UserName;
        // An empty user name skips the credentials text entirely, so AuthType alone never appears
        // in the description.
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

/*
 * Builds the readable summary of a step that reads a property of a directory object. DescribeStep
 * casts the step's binder, fills a resource format string with the LDAP path, object name and
 * result variable, and adds a credentials clause only when a user name is set.
 */
namespace AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;

[Activity(Id = "get_object_property",
    BelongsTo = typeof(Actions.ActiveDirectoryAction),
    BinderType = typeof(Binders.ActiveDirectory.GetObjectPropertyBinder))]
[LegacyActivity(ActionTag = "AMGETADPROPERTY")]
[ActivityMetadata(ResourceClass = typeof(Resources.Plugins.ActiveDirectory.R),
    HelpId = 100108,
    LabelResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityLabelActiveDirectoryGetObjectProperty),
    TitleResource = nameof(Resources.Plugins.ActiveDirectory.R.ActivityTitleActiveDirectoryGetObjectProperty),
    CategoryResource = nameof(Resources.Plugins.ActiveDirectory.R.CategoryObject),
    KeywordsResource = nameof(Resources.Plugins.ActiveDirectory.R.KeywordsActiveDirectoryGetObjectProperty))]
public class GetObjectPropertyActivity : ActivityInfo
{
    public override void DescribeStep(DescribeStepArgs args)
    {
        StringBuilder sb = args.Builder;
        // The cast throws InvalidCastException if the step carries any other binder type; the
        // Activity attribute names GetObjectPropertyBinder as this activity's binder.
        var info = (Binders.ActiveDirectory.GetObjectPropertyBinder)args.Binder;

        var ldap = info.LDAPPath;
        var ad_name = info.Name;
        var resVarName = info.ResultVariable;
        sb.Append(string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryGetObjectProperty, ldap, ad_name, resVarName));

        var authType = info.AuthType;
        var userName = info.UserName;
        // A null or empty user name means nothing about credentials is appended, so the
        // authentication type is not shown even when it has a value.
        if(!string.IsNullOrEmpty(userName))
        {
            sb.Append( string.Format(Resources.Plugins.ActiveDirectory.R.ActivitySDActiveDirectoryCredentials, userName, authType));
        }
    }
}

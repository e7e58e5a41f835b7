/*
 * Holds the auth type, user name and password shared by the binders that derive from it. It maps
 * them to AUTHTYPE, USERNAME and PASSWORD after GenericBinder's own Load or Save. Load infers
 * Secure when older steps stored credentials without a type. Save writes credentials only for a
 * non-default type.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;

public class CredentialBinder : GenericBinder
{
    #region Field Vars

    private string _AuthType;
    private string _UserName;
    private string _UserPassword;

    #endregion 

    #region Binding Properties

    public string AuthType { get => _AuthType; set { _AuthType = value; RaisePropertyChanged(nameof(AuthType)); } }
    public string UserName { get => _UserName; set { _UserName = value; RaisePropertyChanged(nameof(UserName)); } }
    public string UserPassword { get => _UserPassword; set { _UserPassword = value; RaisePropertyChanged(nameof(UserPassword)); } }

    #endregion 

    #region Readonly Properties

    public string RUserName => GetString("USERNAME", UserName);

    #endregion

    public override void Load(AmlParam p, IContext context)
    {
        base.Load(p, context);

        AuthType = p.GetString("AUTHTYPE", "Default");

        if(AuthType.Equals("Default",StringComparison.OrdinalIgnoreCase))
        {
            //this a 10.x activity design flaw, that did not have both AUTHTYPE keys
            //...If USERNAME and PASSWORD are set then assume AUTHTYPE=Secure
            if(p.Has("USERNAME") && p.Has("PASSWORD"))
                AuthType = "Secure";
        }

        UserName = p.GetString("USERNAME");

        string pwd = p.GetString("PASSWORD"); //value could encrypt
        // An empty or missing PASSWORD leaves UserPassword unset. Otherwise LoadPasswordField gets
        // the raw value and the context.
        if (!string.IsNullOrEmpty(pwd))
            UserPassword = LoadPasswordField(p, pwd, context);
    }

    public override void Save(AmlParam p, IContext context)
    {
        base.Save(p, context);

        if(!string.IsNullOrEmpty(AuthType))
        {
            // A Default auth type, compared case-insensitively, writes no credential keys at all.
            // A step loaded as Secure through inference gets AUTHTYPE written, so the next Load no
            // longer needs to guess.
            if(!AuthType.Equals("Default", StringComparison.OrdinalIgnoreCase))
            {
                p.Set("AUTHTYPE", AuthType);
                p.Set("USERNAME", UserName);

                if (!string.IsNullOrEmpty(UserPassword))
                    SetPasswordField(p, UserPassword, "PASSWORD",context); //encrypt
            }
        }
    }
}

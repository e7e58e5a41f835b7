/*
 * Holds the settings of a create-user step and moves them between the bound properties and an
 * AmlParam. Load and Save each let the base class handle credentials first. They then read or
 * write the account fields, the new password through the base class's password helpers, and the
 * option flags. Each property setter raises a change notification under its own name, so a bound
 * editor sees every assignment, including those made by Load. The R-prefixed properties pair four
 * of the values with the parameter keys they are stored under.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;

public class CreateUserBinder : CredentialBinder 
{ 
    #region Field Vars

    /// <summary>
    /// Backing fields; the shown code writes each one only through its matching property, so the
    /// change notification is never skipped.
    /// </summary>
    private string _LDAPPath;
    private string _FirstName;
    private string _Initials;
    private string _LastName;
    private string _FullName;
    private string _UserLogon;
    private string _UserPreLogon;
    private string _Password;
    private string _Email;
    private bool _IsMustChangePwd;
    private bool _IsCanNotChangePwd;
    private bool _IsPwdNeverExpires;
    private bool _IsAccountDisable;
    private bool _IsCopyTemplateOU;
    private bool _IsCopyTemplateSecPerm;
    private bool _IsCopyPermOnTemplate;
    private string _TemplatePath;

    #endregion 

    #region Binding Properties

    public string LDAPPath { get => _LDAPPath; set { _LDAPPath = value; RaisePropertyChanged(nameof(LDAPPath)); } }
    public string FirstName { get => _FirstName; set { _FirstName = value; RaisePropertyChanged(nameof(FirstName)); } }
    public string Initials { get => _Initials; set { _Initials = value; RaisePropertyChanged(nameof(Initials)); } }
    public string LastName { get => _LastName; set { _LastName = value; RaisePropertyChanged(nameof(LastName)); } }
    public string FullName { get => _FullName; set { _FullName = value; RaisePropertyChanged(nameof(FullName)); } }
    public string UserLogon { get => _UserLogon; set { _UserLogon = value; RaisePropertyChanged(nameof(UserLogon)); } }
    public string UserPreLogon { get => _UserPreLogon; set { _UserPreLogon = value; RaisePropertyChanged(nameof(UserPreLogon)); } }
    public string Password { get => _Password; set { _Password = value; RaisePropertyChanged(nameof(Password)); } }
    public string Email { get => _Email; set { _Email = value; RaisePropertyChanged(nameof(Email)); } }
    public bool IsMustChangePwd { get => _IsMustChangePwd; set { _IsMustChangePwd = value; RaisePropertyChanged(nameof(IsMustChangePwd)); } }
    public bool IsCanNotChangePwd { get => _IsCanNotChangePwd; set { _IsCanNotChangePwd = value; RaisePropertyChanged(nameof(IsCanNotChangePwd)); } }
    public bool IsPwdNeverExpires { get => _IsPwdNeverExpires; set { _IsPwdNeverExpires = value; RaisePropertyChanged(nameof(IsPwdNeverExpires)); } }
    public bool IsAccountDisable { get => _IsAccountDisable; set { _IsAccountDisable = value; RaisePropertyChanged(nameof(IsAccountDisable)); } }
    public bool IsCopyTemplateOU { get => _IsCopyTemplateOU; set { _IsCopyTemplateOU = value; RaisePropertyChanged(nameof(IsCopyTemplateOU)); } }
    public bool IsCopyTemplateSecPerm { get => _IsCopyTemplateSecPerm; set { _IsCopyTemplateSecPerm = value; RaisePropertyChanged(nameof(IsCopyTemplateSecPerm)); } }
    public bool IsCopyPermOnTemplate { get => _IsCopyPermOnTemplate; set { _IsCopyPermOnTemplate = value; RaisePropertyChanged(nameof(IsCopyPermOnTemplate)); } }
    public string TemplatePath { get => _TemplatePath; set { _TemplatePath = value; RaisePropertyChanged(nameof(TemplatePath)); } }

    #endregion

    #region Read Properties

    /// <summary>
    /// Each passes the parameter key together with the current bound value to GetString; the key
    /// matches the one Load and Save use for that field.
    /// </summary>
    public string RLDAPPath => GetString("LDAPPATH", LDAPPath);
    public string RFullName => GetString("FULLNAME", FullName);
    public string RUserLogon => GetString("USER", UserLogon);
    public string RUserPreLogon => GetString("PREWINDOWLOGONUSERNAME", UserPreLogon);

    #endregion

    public override void Load(AmlParam p, IContext context)
    {
        base.Load(p, context); //Load credentials

        // Every field is assigned here, so values from an earlier Load are replaced. The exception
        // is Password, which is left unchanged when the stored value is empty.
        LDAPPath = p.GetString("LDAPPATH");

        FirstName = p.GetString("FIRSTNAME");
        Initials = p.GetString("INITIALS");
        LastName = p.GetString("LASTNAME");
        FullName = p.GetString("FULLNAME");
        TemplatePath = p.GetString("TEMPLATEPATH");

        UserLogon = p.GetString("USER");
        UserPreLogon = p.GetString("PREWINDOWLOGONUSERNAME");

        string pwd = p.GetString("NEWPASSWORD"); //value could encrypt
        // Only a non-empty stored value goes through LoadPasswordField; for an empty value the
        // Password property keeps whatever it held before.
        if (!string.IsNullOrEmpty(pwd))
            Password = LoadPasswordField(p, pwd, context);

        Email = p.GetString("EMAIL");

        // Flags are read as booleans, while Save writes them as the string "yes" and makes no Set
        // call for them when they are false.
        IsMustChangePwd = p.GetBoolean("MUSTCHANGEPASSWORD");
        IsCanNotChangePwd = p.GetBoolean("USERCANNOTCHANGEPASSWORD");
        IsPwdNeverExpires = p.GetBoolean("PASSWORDNEVEREXPIRES");
        IsAccountDisable = p.GetBoolean("DISABLEACCOUNT");

        IsCopyTemplateOU = p.GetBoolean("COPYTEMPLATEOU");
        IsCopyTemplateSecPerm = p.GetBoolean("COPYTEMPLATESECURITYPERMISSION");
        IsCopyPermOnTemplate = p.GetBoolean("COPYPERMISSIONONTEMPLATE");
    }
    public override void Save(AmlParam p, IContext context)
    {
        base.Save(p, context); //Save credentials

        // Set is called for LDAPPATH, FULLNAME, USER and PREWINDOWLOGONUSERNAME on every save,
        // even when the value is null or empty. The other text fields are set only when they have
        // content.
        p.Set("LDAPPATH", LDAPPath);

        if (!string.IsNullOrEmpty(FirstName))
            p.Set("FIRSTNAME", FirstName);

        if (!string.IsNullOrEmpty(Initials))
            p.Set("INITIALS", Initials);

        if (!string.IsNullOrEmpty(LastName))
            p.Set("LASTNAME", LastName);

        p.Set("FULLNAME", FullName);
        p.Set("USER", UserLogon);
        p.Set("PREWINDOWLOGONUSERNAME", UserPreLogon);

        // An empty password makes no Set call for NEWPASSWORD, which matches Load skipping
        // LoadPasswordField for an empty value.
        if (!string.IsNullOrEmpty(Password))
            SetPasswordField(p, Password, "NEWPASSWORD", context); //encrypt

        if (!string.IsNullOrEmpty(Email))
            p.Set("EMAIL", Email);

        // A true flag is stored as "yes"; a false flag leads to no Set call, so with all four
        // options off none of these keys is written by this method.
        if (IsMustChangePwd)
            p.Set("MUSTCHANGEPASSWORD", "yes");

        if (IsCanNotChangePwd)
            p.Set("USERCANNOTCHANGEPASSWORD", "yes");

        if (IsPwdNeverExpires)
            p.Set("PASSWORDNEVEREXPIRES", "yes");

        if (IsAccountDisable)
            p.Set("DISABLEACCOUNT", "yes");

        // TemplatePath is saved only when set, but the three copy-from-template flags below are
        // saved independently of it, so a flag can be stored without a template path.
        if (!string.IsNullOrEmpty(TemplatePath))
            p.Set("TEMPLATEPATH", TemplatePath);

        if (IsCopyTemplateOU)
            p.Set("COPYTEMPLATEOU", "yes");

        if (IsCopyTemplateSecPerm)
            p.Set("COPYTEMPLATESECURITYPERMISSION", "yes");

        if (IsCopyPermOnTemplate)
            p.Set("COPYPERMISSIONONTEMPLATE", "yes");
    }
}

/*
 * Binds a create-group step's path, name, display name, description, type and scope to properties.
 * Each setter raises a change notification. Load and Save run the base credential handling first,
 * then read or write the group keys.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;

public class CreateGroupBinder : CredentialBinder
{
    #region Field Vars

    private string _LDAPPath;
    private string _Name;
    private string _Display;
    private string _Description;
    private Actions.GroupType _GroupType;
    private Actions.GroupScope _GroupScope;

    #endregion 

    #region Binding Properties

    public string LDAPPath { get => _LDAPPath; set { _LDAPPath = value; RaisePropertyChanged(nameof(LDAPPath)); } }
    public string Name { get => _Name; set { _Name = value; RaisePropertyChanged(nameof(Name)); } }
    public string Display { get => _Display; set { _Display = value; RaisePropertyChanged(nameof(Display)); } }
    public string Description { get => _Description; set { _Description = value; RaisePropertyChanged(nameof(Description)); } }
    public Actions.GroupType GroupType { get => _GroupType; set { _GroupType = value; RaisePropertyChanged(nameof(GroupType)); } }
    public Actions.GroupScope GroupScope { get => _GroupScope; set { _GroupScope = value; RaisePropertyChanged(nameof(GroupScope)); } }

    #endregion

    #region Read Properties

    /// <summary>
    /// These read properties pass the same key that Load reads and Save writes, together with the
    /// bound value.
    /// </summary>
    public string RLDAPPath => GetString("LDAPPATH", LDAPPath);
    public string RName => GetString("GROUP", Name);

    #endregion

    public override void Load(AmlParam p, IContext context)
    {
        base.Load(p, context);

        LDAPPath = p.GetString("LDAPPATH");
        Name = p.GetString("GROUP");
        Display = p.GetString("DISPLAYNAME");
        Description = p.GetString("DESCRIPTION");
        GroupType = p.GetEnum<Actions.GroupType>("GROUPTYPE", defaultValue: Actions.GroupType.Security);
        GroupScope = p.GetEnum<Actions.GroupScope>("GROUPSCOPE", defaultValue: Actions.GroupScope.DomainLocal);
    }

    public override void Save(AmlParam p, IContext context)
    {
        base.Save(p, context);

        p.Set("LDAPPATH", LDAPPath);
        p.Set("GROUP", Name);

        // Empty display names and descriptions are not written, so a later Load gets whatever
        // GetString returns for a missing key.
        if(!string.IsNullOrEmpty(Display))
            p.Set("DISPLAYNAME", Display);

        if(!string.IsNullOrEmpty(Description))
            p.Set("DESCRIPTION", Description);

        // Default values are not stored. For example, a Security group saves no GROUPTYPE key, and
        // Load's defaultValue turns that back into Security. Any change to a default must be made
        // in Load and Save together.
        if(GroupType != Actions.GroupType.Security)
            p.Set("GROUPTYPE", GroupType);

        if (GroupScope != Actions.GroupScope.DomainLocal)
            p.Set("GROUPSCOPE", GroupScope);
    }
}

/*
 * Binds a create-object step's container path, object name and object type. It maps them to
 * LDAPPATH, OBJECTNAME and ADOBJECT after the base class handles credentials.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;

public class CreateObjectBinder : CredentialBinder
{
    #region Field Vars

    private string _LDAPPath;
    private string _Name;
    private Actions.ObjectSlimType _ObjectSlimType;

    #endregion 

    #region Binding Properties

    public string LDAPPath { get => _LDAPPath; set { _LDAPPath = value; RaisePropertyChanged(nameof(LDAPPath)); } }
    public string Name { get => _Name; set { _Name = value; RaisePropertyChanged(nameof(Name)); } }
    public Actions.ObjectSlimType ObjectSlimType { get => _ObjectSlimType; set { _ObjectSlimType = value; RaisePropertyChanged(nameof(ObjectSlimType)); } }

    #endregion 

    #region Readonly Properties

    public string RLDAPPath => GetString("LDAPPATH", LDAPPath);
    public string RName => GetString("OBJECTNAME", Name);

    #endregion 

    public override void Load(AmlParam p, IContext context)
    {
        base.Load(p, context); //Load credentials

        LDAPPath = p.GetString("LDAPPATH");
        ObjectSlimType = p.GetEnum<Actions.ObjectSlimType>("ADOBJECT", defaultValue: Actions.ObjectSlimType.Computer);
        Name = p.GetString("OBJECTNAME");
    }
    public override void Save(AmlParam p, IContext context)
    {
        base.Save(p, context); //Save credentials

        p.Set("LDAPPATH",LDAPPath);

        // Computer is the default in both directions: Save leaves ADOBJECT out for it, and Load
        // restores Computer when the key is absent. LDAPPATH and OBJECTNAME are passed to Set
        // unconditionally, even when empty.
        if(ObjectSlimType != Actions.ObjectSlimType.Computer)
            p.Set("ADOBJECT", ObjectSlimType);
        
        p.Set("OBJECTNAME", Name);
    }
}

/*
 * Keeps a group path and a result dataset name for a group-member lookup. Load copies them from
 * the GROUP and RESULTDATASET attributes after the base binder loads. Save writes them back under
 * the same names, so saving and then loading returns the same two values.
 */
namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class GetGroupMemberBinder : CredentialBinder
    {
        private string _LDAPPath;
        private string _Dataset;
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }        

        public string Dataset
        {
            get => _Dataset;
            set
            {
                _Dataset = value;
                RaisePropertyChanged(nameof(Dataset));
            }
        }
        /// <summary>
        /// The path is paired with the GROUP attribute name, not LDAPPATH, because that is the name
        /// Load and Save use for it.
        /// </summary>
        public string RLDAPPath => GenericBinder.GetString("GROUP", LDAPPath);
        public string RDataset => GenericBinder.GetString("RESULTDATASET", Dataset);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            LDAPPath = p.GetString("GROUP");
            Dataset = p.GetString("RESULTDATASET");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("GROUP", LDAPPath);
            p.Set("RESULTDATASET", Dataset);
        }
    }
}

/*
 * Binds an object search that works in one of three modes chosen by QueryMode. SimpleFilter uses
 * an LDAP path, an object kind and a filter; CustomFilter uses an LDAP path and a filter string;
 * any other mode uses a query string. Load first settles the mode, then reads only the attributes
 * that mode needs, plus a timeout and a result dataset. Save mirrors that, writing only the
 * current mode's attributes and leaving out values equal to their defaults.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;
using System;

namespace AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory
{
    public class ListObjectPathBinder : CredentialBinder
    {
        /// <summary>
        /// Decides which of the other fields Load and Save touch; fields of other modes are neither
        /// read nor written.
        /// </summary>
        private QueryType _QueryMode;
        private string _LDAPPath;
        private ObjectType _ObjectTypeMode;
        private string _Filter;
        private string _CustomFilter;        
        private string _Query;
        private string _Dataset;
        /// <summary>
        /// Kept as a string and only turned into an int by RTimeout, through GenericBinder.GetInt.
        /// </summary>
        private string _Timeout;
        public QueryType QueryMode
        {
            get => _QueryMode;
            set
            {
                _QueryMode = value;
                RaisePropertyChanged(nameof(QueryMode));
            }
        }
        public string LDAPPath
        {
            get => _LDAPPath;
            set
            {
                _LDAPPath = value;
                RaisePropertyChanged(nameof(LDAPPath));
            }
        }
        public ObjectType ObjectTypeMode
        {
            get => _ObjectTypeMode;
            set
            {
                _ObjectTypeMode = value;
                RaisePropertyChanged(nameof(ObjectTypeMode));
            }
        }
        public string Filter
        {
            get => _Filter;
            set
            {
                _Filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }
        public string CustomFilter
        {
            get => _CustomFilter;
            set
            {
                _CustomFilter = value;
                RaisePropertyChanged(nameof(CustomFilter));
            }
        }
        public string Query
        {
            get => _Query;
            set
            {
                _Query = value;
                RaisePropertyChanged(nameof(Query));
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
        public string Timeout
        {
            get => _Timeout;
            set
            {
                _Timeout = value;
                RaisePropertyChanged(nameof(Timeout));
            }
        }

        public string RLDAPPath => GenericBinder.GetString("LDAPPATH", LDAPPath);
        public string RParamDataset => GenericBinder.GetString("RESULTDATASET", Dataset);        
        public string RFilter => GenericBinder.GetString("FILTER", Filter);
        public string RCustomFilter => GenericBinder.GetString("CUSTOMFILTER", CustomFilter);        
        public string RQuery => GenericBinder.GetString("QUERY", Query);
        /// <summary>
        /// The only R property returning a number; the timeout string is converted through
        /// GenericBinder.GetInt.
        /// </summary>
        public int RTimeout => GenericBinder.GetInt("TIMEOUT", Timeout);

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // A missing QUERYTYPE attribute means SimpleFilter, matching Save, which omits
            // QUERYTYPE for that mode.
            QueryMode = p.GetEnum("QUERYTYPE", QueryType.SimpleFilter);

            // When GETADOBJECTSUSING is present it can override the mode just read from QUERYTYPE.
            if (p.Has("GETADOBJECTSUSING"))
            {
                string method = p.GetString("GETADOBJECTSUSING");
                // Compares case-insensitively with the enum names, so "customfilter" and
                // "CustomFilter" both select CustomFilter; any text matching neither name leaves
                // QueryMode as it was.
                if (method.Equals(QueryType.CustomFilter.ToString(), StringComparison.OrdinalIgnoreCase))
                    QueryMode = QueryType.CustomFilter;
                else if (method.Equals(QueryType.ADOQuery.ToString(), StringComparison.OrdinalIgnoreCase))
                    QueryMode = QueryType.ADOQuery;
            }

            // Only the current mode's attributes are read; fields of the other modes keep whatever
            // values they already held.
            if (QueryMode == QueryType.SimpleFilter)
            {
                LDAPPath = p.GetString("LDAPPATH");
                ObjectTypeMode = p.GetEnum<ObjectType>("ADOBJECT", ObjectType.User);
                Filter = p.GetString("FILTER");
            }
            else if (QueryMode == QueryType.CustomFilter)
            {
                LDAPPath = p.GetString("LDAPPATH");
                CustomFilter = p.GetString("CUSTOMFILTER");
            }
            else
            {
                // Reached for ADOQuery and any mode other than the two filter modes.
                Query = p.GetString("QUERY");
            }
            // An absent TIMEOUT falls back to Parameters.Default_SearchTimeout, so Timeout always
            // ends up set after Load.
            if (p.Has("TIMEOUT"))
                Timeout = p.GetString("TIMEOUT");
            else
                Timeout = Parameters.Default_SearchTimeout;
            Dataset = p.GetString("RESULTDATASET");


        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Writes QUERYTYPE only for non-default modes; Load reads a missing QUERYTYPE as
            // SimpleFilter, so that mode still round-trips.
            if (QueryMode != QueryType.SimpleFilter)
            {
                p.Set("QUERYTYPE", QueryMode);
            }

            if (QueryMode == QueryType.SimpleFilter)
            {
                p.Set("LDAPPATH", LDAPPath);
                // ADOBJECT is left out for User, the value Load assumes when it is absent.
                if (ObjectTypeMode != ObjectType.User)
                    p.Set("ADOBJECT", ObjectTypeMode);
                p.Set("FILTER", Filter);
            }
            else if (QueryMode == QueryType.CustomFilter)
            {
                p.Set("LDAPPATH", LDAPPath);
                p.Set("CUSTOMFILTER", CustomFilter);
            }
            else
            {
                p.Set("QUERY", Query);                
            }
            // A timeout equal to the default is not written, and Load restores the default when
            // TIMEOUT is missing.
            if (!Timeout.Equals(Parameters.Default_SearchTimeout))
            {
                p.Set("TIMEOUT", Timeout);
            }
            // The result dataset is written in every mode.
            p.Set("RESULTDATASET", Dataset);
        }
    }
}

/*
 * Holds the settings for creating a directory group: name, display name, description, group type
 * and scope, all freely settable.
 */
using AutoMate.Plugins.ActiveDirectory.Actions;

namespace AutoMate.Plugins.ActiveDirectory.Constructs
{
    public class CreateGroupConstruct
    {
        #region [ Properties ]

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Desc { get; set; }

        public GroupType Type { get; set; }

        public GroupScope Scope { get; set; }

        #endregion
    }
}

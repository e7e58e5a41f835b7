/*
 * Supplies the plugin's group name from the plugin's resource strings rather than a literal.
 */
namespace AutoMate.Plugins.ActiveDirectory
{
    public class ActiveDirectoryPlugin : PluginInfo
    {
        #region [ Properties ]

        public override string Group
        {
            get
            {
                return Resources.Plugins.ActiveDirectory.R.PluginGroup;
            }
        }

        #endregion
    }
}

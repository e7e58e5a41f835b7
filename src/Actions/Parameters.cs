/*
 * Declares the shared vocabulary of the Active Directory activities. Enums tie each member to a
 * lowercase parameter token and to the R resource class through EnumMarkup. Another enum holds the
 * numeric error codes that the action declares. A class holds string constants for the parameter
 * keys and a few default values. Nothing here runs or holds state; other code only refers to these
 * names and values.
 */
using AutoMate.Core.Interfaces;
using AutoMate.Resources.Plugins.ActiveDirectory;
using AutoMate.Utilities.UI.Attributes;
using System.Text.RegularExpressions;

namespace AutoMate.Plugins.ActiveDirectory.Actions
{
    /// <summary>
    /// Covers only Computer and OrganizationalUnit, with the same tokens as ObjectType but
    /// different numbers. ObjectSlimType.Computer is 0 while ObjectType.Computer is 2, so
    /// converting one to the other by an integer cast would yield Group, not Computer.
    /// </summary>
    public enum ObjectSlimType
    {
        [EnumMarkup(Parameter = "computer", ResourceClass = typeof(R))]
        Computer,
        [EnumMarkup(Parameter = "organizationalunit", ResourceClass = typeof(R))]
        OrganizationalUnit
    }
    /// <summary>
    /// Printer is the only member whose token, printqueue, differs from its lowercased name.
    /// </summary>
    public enum ObjectType
    {
        [EnumMarkup(Parameter = "user", ResourceClass = typeof(R))]
        User,
        [EnumMarkup(Parameter = "group", ResourceClass = typeof(R))]
        Group,
        [EnumMarkup(Parameter = "computer", ResourceClass = typeof(R))]
        Computer,
        [EnumMarkup(Parameter = "organizationalunit", ResourceClass = typeof(R))]
        OrganizationalUnit,
        [EnumMarkup(Parameter = "printqueue", ResourceClass = typeof(R))]
        Printer
    }

    /// <summary>
    /// Members take implicit values, from 0 for BuiltIn to 5 for OrganizationalUnit. Inserting a
    /// member shifts the value of every member after it.
    /// </summary>
    public enum ObjectPropertyType
    {
        [EnumMarkup(Parameter = "builtin", ResourceClass = typeof(R))]
        BuiltIn,
        [EnumMarkup(Parameter = "contacts", ResourceClass = typeof(R))]
        Contacts,
        [EnumMarkup(Parameter = "computer", ResourceClass = typeof(R))]
        Computer,
        [EnumMarkup(Parameter = "group", ResourceClass = typeof(R))]
        Group,
        [EnumMarkup(Parameter = "user", ResourceClass = typeof(R))]
        User,
        [EnumMarkup(Parameter = "organizationalunit", ResourceClass = typeof(R))]
        OrganizationalUnit
    }

    /// <summary>
    /// DomainLocal, Global and Universal take the implicit values 0, 1 and 2.
    /// </summary>
    public enum GroupScope
    {
        [EnumMarkup(Parameter = "domainlocal", ResourceClass = typeof(R))]
        DomainLocal,
        [EnumMarkup(Parameter = "global", ResourceClass = typeof(R))]
        Global,
        [EnumMarkup(Parameter = "universal", ResourceClass = typeof(R))]
        Universal
    }
    public enum GroupType
    {
        [EnumMarkup(Parameter = "security", ResourceClass = typeof(R))]
        Security,
        [EnumMarkup(Parameter = "distribution", ResourceClass = typeof(R))]
        Distribution
    }

    public enum GroupAction
    {
        [EnumMarkup(Parameter = "adduser", ResourceClass = typeof(R))]
        AddUser,
        [EnumMarkup(Parameter = "removeuser", ResourceClass = typeof(R))]
        RemoveUser,
        [EnumMarkup(Parameter = "reanme", ResourceClass = typeof(R))]
        Rename,
        [EnumMarkup(Parameter = "delete", ResourceClass = typeof(R))]
        Delete
    }

    /// <summary>
    /// Enable, Rename and ResetPassword take the values 0 to 2, and each token is the member name
    /// in lowercase.
    /// </summary>
    public enum UserAction
    {
        [EnumMarkup(Parameter = "enable", ResourceClass = typeof(R))]
        Enable,
        [EnumMarkup(Parameter = "rename", ResourceClass = typeof(R))]
        Rename,
        [EnumMarkup(Parameter = "resetpassword", ResourceClass = typeof(R))]
        ResetPassword
    }

    /// <summary>
    /// Each token is the member name in lowercase, so adoquery selects ADOQuery.
    /// </summary>
    public enum QueryType
    {
        [EnumMarkup(Parameter = "simplefilter", ResourceClass = typeof(R))]
        SimpleFilter,
        [EnumMarkup(Parameter = "customfilter", ResourceClass = typeof(R))]
        CustomFilter,
        [EnumMarkup(Parameter = "adoquery", ResourceClass = typeof(R))]
        ADOQuery
    }

    /// <summary>
    /// AD Errors enums
    /// NOTE: DON'T CHANGE THE ORDER OF ERROR NUMBERS. 
    /// IT MAY CAUSE OTHER ERROR TO MAP INCORRECTLY.
    /// </summary>
    public enum ActiveDirectoryErrors
    {
        /// <summary>
        /// The codes are assigned explicitly, so reordering these lines leaves every value
        /// unchanged. What must stay fixed is each number, because the action pairs these values
        /// with messages.
        /// </summary>
        UserDoesNotExist = 28050,
        GroupDoesNotExist = 28051,
        /// <summary>
        /// 28052 is not assigned, so the codes run 28050 to 28051 and then 28053 to 28065.
        /// </summary>
        UserNotMemberOfGroup = 28053,
        UserAlreadyMemberOfGroup = 28054,
        PropertyDoesNotExist = 28055,
        UserAlreadyExist = 28056,
        GroupAlreadyExist = 28057,
        ADObjectDoesNotExist = 28058,
        ADObjectAlreadyExist = 28059,
        ActiveDirectoryFailed = 28060,
        PasswordNotMatchPolicy = 28061,
        PropertyDoesNotExistOrSet = 28062,
        /// <summary>
        /// UnAuthorized is the only code outside the 28050 to 28065 range, at 27097.
        /// </summary>
        UnAuthorized = 27097,
        AccessDenied = 28063,
        InvalidFilter = 28064,
        /// <summary>
        /// InvalidLDAPATH has the highest code. The trailing comma after it is legal C#, so a new
        /// code can be added without editing this line.
        /// </summary>
        InvalidLDAPATH = 28065,

    }


    /// <summary>
    /// Because these are const fields, code in other assemblies compiles the string values in.
    /// Changing a value here takes effect there only after those assemblies are rebuilt. Every key
    /// string is uppercase.
    /// </summary>
    public class Parameters
    {
        public const string ParamLdap = "LDAPPATH";
        public const string ParamParentLdap = "LDAPPATHPARENT";
        public const string ParamObjectLdap = "LDAPPATHOBJECT";
        public const string ParamFilter = "FILTER";
        public const string ParamCustomFilter = "CUSTOMFILTER";
        public const string ParamUseCustomFilter = "USECUSTOMFILTER";
        public const string ParamQuery = "QUERY";
        public const string ParamUseQuery = "USEQUERY";
        public const string ParamAdObject = "ADOBJECT";
        public const string ParamResultVariable = "RESULTVARIABLE";
        public const string ParamUsername = "USERNAME";
        public const string ParamPassword = "PASSWORD";
        public const string ParamDataset = "RESULTDATASET";
        public const string ParamTimeout = "TIMEOUT";
        public const string ParamTemplate = "TEMPLATEPATH";
        public const string ParamUser = "USER";
        public const string ParamGroup = "GROUP";
        public const string ParamAction = "ACTION";
        public const string ParamPropertyName = "PROPERTYNAME";
        public const string ParamPropertyValue = "PROPERTYVALUE";
        public const string ParamOldPassword = "OLDPASSWORD";
        public const string ParamNewPassword = "NEWPASSWORD";
        public const string ParamEmail = "EMAIL";
        public const string ParamLastName = "LASTNAME";
        public const string ParamFirstName = "FIRSTNAME";
        public const string ParamMustChangePwd = "MUSTCHANGEPASSWORD";
        public const string ParamDisplayName = "DISPLAYNAME";
        public const string ParamDesc = "DESCRIPTION";
        public const string ParamGroupType = "GROUPTYPE";
        public const string ParamGroupScope = "GROUPSCOPE";
        public const string ParamInitials = "INITIALS";
        public const string ParamFullName = "FULLNAME";
        public const string ParamPreLogon = "PREWINDOWLOGONUSERNAME";
        public const string ParamPwdNeverExpires = "PASSWORDNEVEREXPIRES";
        public const string ParamCanNotChangePwd = "USERCANNOTCHANGEPASSWORD";
        public const string ParamAccountDisable = "DISABLEACCOUNT";
        /// <summary>
        /// This key string differs from ParamAccountDisable, so the two are separate keys.
        /// </summary>
        public const string ParamOldDisableAccount = "DIABLEACCOUNT";
        public const string ParamObjectName = "OBJECTNAME";
        public const string ParamNewUser = "NEWUSERNAME";
        public const string ParamNewGroup = "NEWGROUPNAME";
        public const string ParamGetAdObjectUsing = "GETADOBJECTSUSING";
        public const string ParamAuthType = "AUTHTYPE";
        public const string ParamQueryType = "QUERYTYPE";
        /// <summary>
        /// Default_AuthType and Default_AuthTypeSecure hold values, not key names, and so does
        /// Default_SearchTimeout below.
        /// </summary>
        public const string Default_AuthType = "Default";
        public const string Default_AuthTypeSecure = "Secure";
        /// <summary>
        /// The timeout default is stored as the string "120", not as a number, so any code that
        /// uses it as a number has to parse it first.
        /// </summary>
        public const string Default_SearchTimeout = "120";
        public const string ParamCopyTemplateOU = "COPYTEMPLATEOU";
        public const string ParamCopySecPerm = "COPYTEMPLATESECURITYPERMISSION";

    }
}

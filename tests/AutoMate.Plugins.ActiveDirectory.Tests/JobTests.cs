/*
 * Checks the plug-in through the same calls the example program makes: attributes read by
 * reflection for registration, Designer.Errors for the declared errors, and Designer.Take, which
 * turns one AML step into a description and the step saved anew. Saved steps are compared as exact
 * strings, so attribute order, value case and dropped attributes all belong to each expectation.
 * Passwords are the exception: the test lifts them out with Password and checks them by loading
 * the saved step back through a binder with the shared Context.
 */
using System.DirectoryServices;
using System.Reflection;
using System.Text.RegularExpressions;
using AutoMate.Core.ActivityFramework;
using AutoMate.Core.ActivityFramework.Attributes;
using AutoMate.Plugins.ActiveDirectory.Actions;
using AutoMate.Plugins.ActiveDirectory.Activities.ActiveDirectory;
using AutoMate.Plugins.ActiveDirectory.Binders.ActiveDirectory;
using AutoMate.Plugins.ActiveDirectory.Constructs;
using AutoMate.Plugins.ActiveDirectory.Example;
using AutoMate.Resources.Plugins.ActiveDirectory;
using Xunit;

namespace AutoMate.Plugins.ActiveDirectory.Tests;

/// <summary>One test a job of ../shared/JOBS.md, through the designer's path of the example.</summary>
public class JobTests
{
    /// <summary>
    /// One context for every load in these tests, carrying the action's own passphrase, so a
    /// password encrypted while a step is saved can be decrypted when Load reads it back with the
    /// same passphrase.
    /// </summary>
    internal static readonly Context Context = new(new ActiveDirectoryAction().CryptPassphrase);

    /// <summary>
    /// Builds a fresh binder of the given type, loads the parsed step into it with the shared
    /// Context and returns it, so a test can read a loaded field such as Password or UserPassword.
    /// </summary>
    internal static T Load<T>(string step) where T : GenericBinder, new()
    {
        var binder = new T();
        binder.Load(AmlParam.Parse(step), Context);
        return binder;
    }

    /// <summary>
    /// Returns the quoted value of the named attribute in the saved text, or an empty string when
    /// there is none, since an unmatched group's Value is empty. The leading space keeps PASSWORD
    /// from matching the tail of NEWPASSWORD.
    /// </summary>
    internal static string Password(string saved, string name) => Regex.Match(saved, $" {name}=\"([^\"]*)\"").Groups[1].Value;

    [Fact]
    public void Registration()
    {
        // Registration is checked from attributes alone: the plug-in group, the action's AML tag
        // and its title, which Designer.Text resolves from the resource class and resource name
        // that the metadata names.
        Assert.Equal("Active Directory", new ActiveDirectoryPlugin().Group);
        Assert.Equal("amactivedirectory", Designer.Action.GetCustomAttribute<ActionAttribute>().Tag);
        var action = Designer.Action.GetCustomAttribute<ActionMetadataAttribute>();
        Assert.Equal("Active Directory", Designer.Text(action.ResourceClass, action.TitleResource));

        var activities = Designer.Activities.ToList();
        // The ids must come in exactly this order, the order Designer.Activities yields them, so
        // adding, removing or reordering an activity means changing this list.
        Assert.Equal(["create_user", "modify_user", "create_group", "modify_group", "get_group_members", "list_object_path",
            "get_object_path", "get_object_dataset", "create_object", "delete_object", "move_object", "rename_object",
            "get_object_property", "set_object_property", "adobjectexist"],
            activities.Select(a => a.GetCustomAttribute<ActivityAttribute>().Id));
        // ObjectExistActivity must carry ActivityType.Action rather than Activity; the theory
        // below also expects its step to keep its own ADOBJECTEXIST element and gain no ACTIVITY
        // attribute.
        Assert.Equal(ActivityType.Action, typeof(ObjectExistActivity).GetCustomAttribute<ActivityAttribute>().Type);
        Assert.Equal(typeof(ModifyGroupBinder), typeof(ModifyGroupActivity).GetCustomAttribute<ActivityAttribute>().BinderType);
        Assert.Equal("Modify group", Designer.Text(typeof(R), typeof(ModifyGroupActivity).GetCustomAttribute<ActivityMetadataAttribute>().LabelResource));
        foreach (var activity in activities)
        {
            var info = activity.GetCustomAttribute<ActivityAttribute>();
            // Each activity's binder must derive from CredentialBinder; the id is the failure
            // message, so a failing activity is named.
            Assert.True(typeof(CredentialBinder).IsAssignableFrom(info.BinderType), info.Id);
            var m = activity.GetCustomAttribute<ActivityMetadataAttribute>();
            // All four resource names of each activity must resolve to non-empty text; the message
            // names both the activity id and the resource that failed.
            foreach (var name in new[] { m.LabelResource, m.TitleResource, m.CategoryResource, m.KeywordsResource })
                Assert.False(string.IsNullOrEmpty(Designer.Text(m.ResourceClass, name)), $"{info.Id}: {name}");
        }
        // OfType<string> drops activities that have no legacy tag, and the remaining tags must
        // give 14 distinct values, so two activities sharing one tag would fail here.
        var legacy = activities.Select(a => a.GetCustomAttribute<LegacyActivityAttribute>()?.ActionTag).OfType<string>().ToList();
        Assert.Equal(14, legacy.Distinct().Count());
    }

    [Fact]
    public void Declared_errors()
    {
        var errors = Designer.Errors();
        // ToDictionary throws on a repeated key and the cast throws for a code of another enum
        // type, so building this map already checks that each declared ActivityException has its
        // own ActiveDirectoryErrors code.
        var declared = errors.OfType<ActivityException>().ToDictionary(e => (ActiveDirectoryErrors)e.ErrorCode, e => e.Message);
        // Fifteen distinct non-empty messages must be declared; empty messages are left out of the
        // count.
        Assert.Equal(15, declared.Values.Where(m => m.Length > 0).Distinct().Count());
        // Every ActiveDirectoryErrors value except InvalidLDAPATH must be declared; both sides are
        // sorted, so declaration order does not matter here.
        Assert.Equal(Enum.GetValues<ActiveDirectoryErrors>().Except([ActiveDirectoryErrors.InvalidLDAPATH]).Order(), declared.Keys.Order());
        // The message of this code must be the resource text itself.
        Assert.Equal(R.ErrorUserNotMemberOfGroup, declared[ActiveDirectoryErrors.UserNotMemberOfGroup]);
        Assert.Equal(27097, (int)ActiveDirectoryErrors.UnAuthorized);
        Assert.Equal("The user name or password is incorrect.", declared[ActiveDirectoryErrors.UnAuthorized]);
        // After the first fifteen entries come exactly these four exceptions, in this order; Skip
        // counts positions, so declaring another error ahead of them shifts the list and fails the
        // test.
        Assert.Equal([typeof(ActionNotSupportedException), typeof(MissingRequiredParameterException), typeof(VariableNotFoundException),
            typeof(VariableUpdateException)], errors.Skip(15).Select(e => e.GetType()));
    }

    [Fact]
    public void Create_user()
    {
        var (description, saved) = Designer.Take("<AMACTIVEDIRECTORY LDAPPATH=\"LDAP://OU=Staff,DC=ex\" FIRSTNAME=\"Jane\" LASTNAME=\"Doe\" " +
            "FULLNAME=\"Jane Doe\" USER=\"jdoe@ex\" PREWINDOWLOGONUSERNAME=\"jdoe\" NEWPASSWORD=\"Welcome1!\" EMAIL=\"jdoe@ex\" " +
            "PASSWORDNEVEREXPIRES=\"YES\" DISABLEACCOUNT=\"no\" TEMPLATEPATH=\"LDAP://CN=T,DC=ex\" COPYTEMPLATESECURITYPERMISSION=\"yes\" COPYPERMISSIONONTEMPLATE=\"yes\" />");

        Assert.Equal("Create user 'jdoe@ex'", description);
        var password = Password(saved, "NEWPASSWORD");
        // Traced from input to output: ACTIVITY="create_user" is added first,
        // PASSWORDNEVEREXPIRES="YES" is saved as lower-case yes, DISABLEACCOUNT="no" is left out,
        // and the description quotes the USER value.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"create_user\" LDAPPATH=\"LDAP://OU=Staff,DC=ex\" FIRSTNAME=\"Jane\" LASTNAME=\"Doe\" " +
            $"FULLNAME=\"Jane Doe\" USER=\"jdoe@ex\" PREWINDOWLOGONUSERNAME=\"jdoe\" NEWPASSWORD=\"{password}\" EMAIL=\"jdoe@ex\" " +
            "PASSWORDNEVEREXPIRES=\"yes\" TEMPLATEPATH=\"LDAP://CN=T,DC=ex\" COPYTEMPLATESECURITYPERMISSION=\"yes\" COPYPERMISSIONONTEMPLATE=\"yes\" />", saved);
        // The plain password must not appear anywhere in the saved text, yet loading the saved
        // step must give it back, which checks the encryption round trip.
        Assert.DoesNotContain("Welcome1!", saved);
        Assert.Equal("Welcome1!", Load<CreateUserBinder>(saved).Password);
    }

    [Fact]
    public void Modify_user()
    {
        var (description, saved) = Designer.Take("<AMMODIFYADUSER LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" ACTION=\"resetpassword\" NEWPASSWORD=\"Reset2!\" />");

        // The description shows the enum name ResetPassword while the saved ACTION keeps the
        // markup resetpassword, and the AMMODIFYADUSER element comes back as AMACTIVEDIRECTORY
        // with ACTIVITY="modify_user".
        Assert.Equal("Modify user 'LDAP://CN=jdoe,DC=ex': ResetPassword", description);
        var password = Password(saved, "NEWPASSWORD");
        Assert.Equal($"<AMACTIVEDIRECTORY ACTIVITY=\"modify_user\" LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" ACTION=\"resetpassword\" NEWPASSWORD=\"{password}\" />", saved);
        Assert.NotEqual("Reset2!", password);
        // The modify-user binder exposes the new password as ResetPassword, not Password.
        Assert.Equal("Reset2!", Load<ModifyUserBinder>(saved).ResetPassword);
    }

    /// <summary>
    /// Each row gives a job label, a step, the expected description and the expected saved step.
    /// Rows pin rules of the save: GROUPTYPE Distribution and ADOBJECT OrganizationalUnit are
    /// written lower-case; a modify-group step without ACTION is described as AddUser, saved
    /// without ACTION and keeps its USER children; TIMEOUT 120 is dropped from the list-paths step;
    /// get object path without ADOBJECT is described as a User; the object-exists step keeps its
    /// ADOBJECTEXIST element and gains no ACTIVITY.
    /// </summary>
    [Theory]
    [InlineData("Create group",
        "<CREATEADGROUP LDAPPATH=\"LDAP://OU=G,DC=ex\" GROUP=\"Sales\" DISPLAYNAME=\"Sales\" GROUPTYPE=\"Distribution\" GROUPSCOPE=\"universal\" />",
        "Create group 'Sales'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"create_group\" LDAPPATH=\"LDAP://OU=G,DC=ex\" GROUP=\"Sales\" DISPLAYNAME=\"Sales\" GROUPTYPE=\"distribution\" GROUPSCOPE=\"universal\" />")]
    [InlineData("Modify group",
        "<AMMODIFYADGROUP GROUP=\"LDAP://CN=Sales,DC=ex\"><USER LDAP=\"LDAP://CN=a,DC=ex\" /><USER LDAP=\"LDAP://CN=b,DC=ex\" /></AMMODIFYADGROUP>",
        "Modify group 'LDAP://CN=Sales,DC=ex': AddUser",
        "<AMACTIVEDIRECTORY ACTIVITY=\"modify_group\" GROUP=\"LDAP://CN=Sales,DC=ex\"><USER LDAP=\"LDAP://CN=a,DC=ex\" /><USER LDAP=\"LDAP://CN=b,DC=ex\" /></AMACTIVEDIRECTORY>")]
    [InlineData("Get group members",
        "<AMGETGROUPMEMBERS GROUP=\"LDAP://CN=Sales,DC=ex\" RESULTDATASET=\"members\" />",
        "Get the members of group 'LDAP://CN=Sales,DC=ex' into dataset 'members'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"get_group_members\" GROUP=\"LDAP://CN=Sales,DC=ex\" RESULTDATASET=\"members\" />")]
    [InlineData("List object paths",
        "<AMGETADOBJECTSLIST LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"printqueue\" FILTER=\"P*\" TIMEOUT=\"120\" RESULTDATASET=\"found\" />",
        "List the LDAP paths of Active Directory objects into dataset 'found'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"list_object_path\" LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"printqueue\" FILTER=\"P*\" RESULTDATASET=\"found\" />")]
    [InlineData("Get object path",
        "<AMGETADOBJECT LDAPPATH=\"LDAP://DC=ex\" OBJECTNAME=\"jdoe\" RESULTVARIABLE=\"path\" />",
        "Get the LDAP path of User 'jdoe' into variable 'path'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"get_object_path\" LDAPPATH=\"LDAP://DC=ex\" OBJECTNAME=\"jdoe\" RESULTVARIABLE=\"path\" />")]
    [InlineData("Get object dataset",
        "<AMCREATEADPROPERTYDATASET LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" RESULTDATASET=\"props\" />",
        "Get the properties of object 'LDAP://CN=jdoe,DC=ex' into dataset 'props'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"get_object_dataset\" LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" RESULTDATASET=\"props\" />")]
    [InlineData("Create object",
        "<AMCREATEADOBJECT LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"OrganizationalUnit\" OBJECTNAME=\"Vendors\" />",
        "Create OrganizationalUnit 'Vendors'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"create_object\" LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"organizationalunit\" OBJECTNAME=\"Vendors\" />")]
    [InlineData("Delete object",
        "<AMDELETEADOBJECT LDAPPATH=\"LDAP://CN=ws1,DC=ex\" />",
        "Delete object 'LDAP://CN=ws1,DC=ex'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"delete_object\" LDAPPATH=\"LDAP://CN=ws1,DC=ex\" />")]
    [InlineData("Move object",
        "<AMMOVEADOBJECT LDAPPATHOBJECT=\"LDAP://CN=jdoe,DC=ex\" LDAPPATHPARENT=\"LDAP://OU=Old,DC=ex\" />",
        "Move object 'LDAP://CN=jdoe,DC=ex' to 'LDAP://OU=Old,DC=ex'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"move_object\" LDAPPATHOBJECT=\"LDAP://CN=jdoe,DC=ex\" LDAPPATHPARENT=\"LDAP://OU=Old,DC=ex\" />")]
    [InlineData("Rename object",
        "<AMRENAMEADOBJECT LDAPPATH=\"LDAP://OU=Old,DC=ex\" OBJECTNAME=\"OU=New\" />",
        "Rename object 'LDAP://OU=Old,DC=ex' to 'OU=New'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"rename_object\" LDAPPATH=\"LDAP://OU=Old,DC=ex\" OBJECTNAME=\"OU=New\" />")]
    [InlineData("Get object property",
        "<AMGETADPROPERTY LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" PROPERTYNAME=\"mail\" RESULTVARIABLE=\"mail\" />",
        "Get property 'mail' of object 'LDAP://CN=jdoe,DC=ex' into variable 'mail'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"get_object_property\" LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" PROPERTYNAME=\"mail\" RESULTVARIABLE=\"mail\" />")]
    [InlineData("Set object property",
        "<AMSETADPROPERTY LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" ADOBJECT=\"contacts\" PROPERTYNAME=\"title\" PROPERTYVALUE=\"{Boss}\" />",
        "Set property 'title' of object 'LDAP://CN=jdoe,DC=ex' to '{Boss}'",
        "<AMACTIVEDIRECTORY ACTIVITY=\"set_object_property\" LDAPPATH=\"LDAP://CN=jdoe,DC=ex\" ADOBJECT=\"contacts\" PROPERTYNAME=\"title\" PROPERTYVALUE=\"{Boss}\" />")]
    [InlineData("AD object exists",
        "<ADOBJECTEXIST LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"group\" OBJECTNAME=\"Sales\" />",
        "Check whether Group 'Sales' exists",
        "<ADOBJECTEXIST LDAPPATH=\"LDAP://DC=ex\" ADOBJECT=\"group\" OBJECTNAME=\"Sales\" />")]
    public void Step_is_loaded_described_and_saved(string job, string step, string description, string saved)
    {
        // The label only names the case in test output; discarding it keeps the parameter in use.
        _ = job;
        // Description and saved step are compared as one tuple, so a mismatch in either fails the
        // row.
        Assert.Equal((description, saved), Designer.Take(step));
    }

    [Fact]
    public void Credentials()
    {
        var step = "<AMACTIVEDIRECTORY ACTIVITY=\"delete_object\" LDAPPATH=\"LDAP://CN=ws1,DC=ex\" USERNAME=\"EX\\admin\" PASSWORD=\"S3cret!\" />";
        var (description, saved) = Designer.Take(step);

        // The step has no AUTHTYPE, yet with both a user name and a password the description
        // reports Secure authentication; with a user name alone the rule tests expect Default.
        Assert.Equal("Delete object 'LDAP://CN=ws1,DC=ex' as user 'EX\\admin' with Secure authentication", description);
        var password = Password(saved, "PASSWORD");
        // Credential attributes come first in the saved step, AUTHTYPE="Secure" is written out and
        // LDAPPATH follows them; the PASSWORD value is checked only through the loaded
        // UserPassword below.
        Assert.Equal($"<AMACTIVEDIRECTORY ACTIVITY=\"delete_object\" AUTHTYPE=\"Secure\" USERNAME=\"EX\\admin\" PASSWORD=\"{password}\" LDAPPATH=\"LDAP://CN=ws1,DC=ex\" />", saved);
        Assert.Equal("S3cret!", Load<DeleteObjectBinder>(saved).UserPassword);
        // The raw step, before it is saved, already gives the same credential suffix.
        Assert.Equal(" as user 'EX\\admin' with Secure authentication", Utilities.GetCredentialsDescription(AmlParam.Parse(step)));

        // The auth type arrives as comma-separated flag names, and Secure,Sealing must become the
        // combined AuthenticationTypes value.
        var credentials = new CredentialsConstruct("LDAP://DC=ex", "Secure,Sealing", "EX\\admin", "S3cret!");
        Assert.Equal(AuthenticationTypes.Secure | AuthenticationTypes.Sealing, credentials.AuthType);
        // Given a user name and a password, the construct keeps both and is not default.
        Assert.Equal(("EX\\admin", "S3cret!", false), (credentials.Username, credentials.Password, credentials.IsDefault));
    }
}

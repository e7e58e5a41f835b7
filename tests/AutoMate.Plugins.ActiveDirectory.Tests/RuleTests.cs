/*
 * Pins the branches that the designer jobs rest on, through Designer.Take or CredentialsConstruct:
 * when credentials are kept or dropped, which modify-user and modify-group fields survive for each
 * ACTION, and which list-path fields belong to each query type. Every expectation is an exact
 * string, so an attribute that is kept, dropped, renamed or re-cased changes the result.
 */
using AutoMate.Core.ActivityFramework;
using AutoMate.Plugins.ActiveDirectory.Constructs;
using AutoMate.Plugins.ActiveDirectory.Example;
using Xunit;

namespace AutoMate.Plugins.ActiveDirectory.Tests;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Credentials_follow_the_auth_type()
    {
        var userAlone = "<AMDELETEADOBJECT LDAPPATH=\"L\" USERNAME=\"EX\\admin\" />";
        // A user name with no password and no AUTHTYPE is still described with Default
        // authentication, but the saved step keeps no credential attributes.
        Assert.Equal(("Delete object 'L' as user 'EX\\admin' with Default authentication", "<AMACTIVEDIRECTORY ACTIVITY=\"delete_object\" LDAPPATH=\"L\" />"),
            Designer.Take(userAlone));
        // On the raw step the credential description is empty, unlike the Take description above.
        Assert.Equal("", Utilities.GetCredentialsDescription(AmlParam.Parse(userAlone)));

        // With an explicit AUTHTYPE the user name is kept even without a password, and the
        // credential attributes move ahead of LDAPPATH.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"delete_object\" AUTHTYPE=\"Secure,Sealing\" USERNAME=\"EX\\admin\" LDAPPATH=\"L\" />",
            Designer.Take("<AMDELETEADOBJECT AUTHTYPE=\"Secure,Sealing\" LDAPPATH=\"L\" USERNAME=\"EX\\admin\" />").Saved);

        // Default with an empty password gives a default construct with no user name and an
        // AuthType of zero.
        var blankPassword = new CredentialsConstruct("L", "Default", "EX\\admin", "");
        Assert.Equal((true, null, 0), (blankPassword.IsDefault, blankPassword.Username, (int)blankPassword.AuthType));
        // Lower-case default with the password p does not give a default construct.
        Assert.False(new CredentialsConstruct("L", "default", "EX\\admin", "p").IsDefault);
    }

    [Fact]
    public void Modify_user_fields_follow_the_action()
    {
        // For enable the saved step drops ACTION, NEWUSERNAME and NEWPASSWORD.
        Assert.Equal(("Modify user 'L': Enable", "<AMACTIVEDIRECTORY ACTIVITY=\"modify_user\" LDAPPATH=\"L\" />"),
            Designer.Take("<AMMODIFYADUSER LDAPPATH=\"L\" ACTION=\"enable\" NEWUSERNAME=\"jd\" NEWPASSWORD=\"p\" />"));
        // Rename keeps NEWUSERNAME but still drops NEWPASSWORD.
        Assert.Equal(("Modify user 'L': Rename", "<AMACTIVEDIRECTORY ACTIVITY=\"modify_user\" LDAPPATH=\"L\" ACTION=\"rename\" NEWUSERNAME=\"jd\" />"),
            Designer.Take("<AMMODIFYADUSER LDAPPATH=\"L\" ACTION=\"rename\" NEWUSERNAME=\"jd\" NEWPASSWORD=\"p\" />"));
    }

    [Fact]
    public void Modify_group_keeps_users_only_for_adding_and_removing()
    {
        const string users = "<USER LDAP=\"a\" /><USER LDAP=\"b\" />";
        // RemoveUser keeps LDAPPATH and the USER children.
        Assert.Equal(("Modify group 'G': RemoveUser", $"<AMACTIVEDIRECTORY ACTIVITY=\"modify_group\" GROUP=\"G\" ACTION=\"removeuser\" LDAPPATH=\"cn\">{users}</AMACTIVEDIRECTORY>"),
            Designer.Take($"<AMMODIFYADGROUP GROUP=\"G\" ACTION=\"removeuser\" LDAPPATH=\"cn\">{users}</AMMODIFYADGROUP>"));
        // ACTION reanme is described as Rename and saved as written; NEWGROUPNAME stays while
        // LDAPPATH and the users are dropped.
        Assert.Equal(("Modify group 'G': Rename", "<AMACTIVEDIRECTORY ACTIVITY=\"modify_group\" GROUP=\"G\" ACTION=\"reanme\" NEWGROUPNAME=\"H\" />"),
            Designer.Take($"<AMMODIFYADGROUP GROUP=\"G\" ACTION=\"reanme\" NEWGROUPNAME=\"H\" LDAPPATH=\"cn\">{users}</AMMODIFYADGROUP>"));
        // Delete keeps only GROUP and ACTION, dropping NEWGROUPNAME and the users.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"modify_group\" GROUP=\"G\" ACTION=\"delete\" />",
            Designer.Take($"<AMMODIFYADGROUP GROUP=\"G\" ACTION=\"delete\" NEWGROUPNAME=\"H\">{users}</AMMODIFYADGROUP>").Saved);
    }

    [Fact]
    public void List_object_paths_reads_the_fields_of_its_query_type()
    {
        // GETADOBJECTSUSING is saved as QUERYTYPE; for customfilter FILTER is dropped and
        // CUSTOMFILTER kept.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"list_object_path\" QUERYTYPE=\"customfilter\" LDAPPATH=\"L\" CUSTOMFILTER=\"(cn=a)\" RESULTDATASET=\"d\" />",
            Designer.Take("<AMGETADOBJECTSLIST GETADOBJECTSUSING=\"customfilter\" LDAPPATH=\"L\" FILTER=\"f\" CUSTOMFILTER=\"(cn=a)\" RESULTDATASET=\"d\" />").Saved);
        // ADOQuery is saved lower-case, LDAPPATH is dropped, and QUERY and TIMEOUT are kept.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"list_object_path\" QUERYTYPE=\"adoquery\" QUERY=\"SELECT cn\" TIMEOUT=\"30\" RESULTDATASET=\"d\" />",
            Designer.Take("<AMGETADOBJECTSLIST GETADOBJECTSUSING=\"ADOQuery\" LDAPPATH=\"L\" QUERY=\"SELECT cn\" TIMEOUT=\"30\" RESULTDATASET=\"d\" />").Saved);
        // A step already in the new form but with no RESULTDATASET is saved with an empty one.
        Assert.Equal("<AMACTIVEDIRECTORY ACTIVITY=\"list_object_path\" QUERYTYPE=\"customfilter\" LDAPPATH=\"L\" CUSTOMFILTER=\"(cn=a)\" RESULTDATASET=\"\" />",
            Designer.Take("<AMACTIVEDIRECTORY ACTIVITY=\"list_object_path\" QUERYTYPE=\"customfilter\" LDAPPATH=\"L\" CUSTOMFILTER=\"(cn=a)\" />").Saved);
    }
}

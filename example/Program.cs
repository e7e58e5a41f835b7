// Does the AutoMate designer's part for the Active Directory plug-in.
//   dotnet run --project example               lists the plug-in, its action, activities and errors
//   dotnet run --project example -- FILE       takes each AML step of FILE (one a line): its description, then the step saved anew
using System.Reflection;
using System.Xml;
using AutoMate.Core.ActivityFramework;
using AutoMate.Core.ActivityFramework.Attributes;
using AutoMate.Plugins.ActiveDirectory;
using AutoMate.Plugins.ActiveDirectory.Example;

if (args.Length == 0)
{
    Console.WriteLine($"Plug-in group: {new ActiveDirectoryPlugin().Group}");
    var action = Designer.Action.GetCustomAttribute<ActionMetadataAttribute>();
    Console.WriteLine($"Action {Designer.Action.GetCustomAttribute<ActionAttribute>().Tag}: {Designer.Text(action.ResourceClass, action.TitleResource)}");
    foreach (var activity in Designer.Activities)
    {
        var info = activity.GetCustomAttribute<ActivityAttribute>();
        var legacy = activity.GetCustomAttribute<LegacyActivityAttribute>()?.ActionTag ?? "stand-alone";
        var metadata = activity.GetCustomAttribute<ActivityMetadataAttribute>();
        Console.WriteLine($"  {info.Id} ({legacy}): {Designer.Text(metadata.ResourceClass, metadata.LabelResource)}");
    }
    Console.WriteLine("Errors:");
    foreach (var error in Designer.Errors())
        Console.WriteLine(error is ActivityException e
            ? $"  {Convert.ToInt32(e.ErrorCode)} {e.ErrorCode}: {e.Message}"
            : $"  {error.GetType().Name}: {error.Message}");
    return;
}

foreach (var line in File.ReadLines(args[0]).Where(line => line.Trim().Length > 0))
{
    try
    {
        var (description, saved) = Designer.Take(line);
        Console.WriteLine(description);
        Console.WriteLine("  " + saved);
    }
    catch (Exception e) when (e is KeyNotFoundException or XmlException)
    {
        Console.WriteLine("error: " + e.Message);
    }
}

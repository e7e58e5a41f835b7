// The host's part of the AutoMate designer, done with the plug-in's real classes: it finds the plug-in's action and
// activities by their attributes, and takes a step of AML the way the designer does (Load, DescribeStep, Save).
using System.Reflection;
using System.Resources;
using System.Text;
using AutoMate.Core.ActivityFramework;
using AutoMate.Core.ActivityFramework.Attributes;
using AutoMate.Core.Interfaces;

namespace AutoMate.Plugins.ActiveDirectory.Example;

/// <summary>
/// Reflects over the plug-in assembly to find its single action type and its activity types by
/// their attributes, and replays the designer's handling of one AML step. Take parses the step, and
/// Find maps the step's element name to an activity type. That activity's binder loads the step,
/// the activity describes it from the binder, and the binder saves it into a fresh AmlParam. Load
/// and Save get the same Context, which carries the owning action's passphrase.
/// </summary>
public record Context(string CryptPassphrase) : IContext;

public static class Designer
{
    public static readonly Assembly Plugin = typeof(ActiveDirectoryPlugin).Assembly;

    /// <summary>
    /// Single throws unless exactly one type in the assembly carries ActionAttribute; as a static
    /// initializer, that failure surfaces on the first use of Designer.
    /// </summary>
    public static readonly Type Action = Plugin.GetTypes().Single(type => type.IsDefined(typeof(ActionAttribute)));

    /// <summary>The action's activities in GetActivityOrder's order, then the stand-alone ones.</summary>
    public static IEnumerable<Type> Activities => NewAction().ActivityOrder.Concat(Plugin.GetTypes()
        .Where(type => type.GetCustomAttribute<ActivityAttribute>()?.Type == ActivityType.Action));

    /// <summary>
    /// Each call creates a new action instance and collects the exceptions it declares into a new
    /// list.
    /// </summary>
    public static List<AutoMateException> Errors()
    {
        var exceptions = new List<AutoMateException>();
        NewAction().DeclareExceptions(exceptions);
        return exceptions;
    }

    /// <summary>
    /// The ResourceManager property is looked up whether public or not, and read with a null target
    /// because it is static.
    /// </summary>
    public static string Text(Type resourceClass, string name) =>
        ((ResourceManager)resourceClass.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .GetValue(null)).GetString(name);

    /// <summary>Loads one step into its activity's binder; gives the step's description and the step saved anew.</summary>
    public static (string Description, string Saved) Take(string text)
    {
        var step = AmlParam.Parse(text);
        var activity = Find(step) ?? throw new KeyNotFoundException($"<{step.Element.Name}> names no known action or activity");
        var info = activity.GetCustomAttribute<ActivityAttribute>();
        // Stand-alone activities have no BelongsTo, so their Context has a null passphrase; owned
        // activities get the passphrase from a new instance of their action.
        var context = new Context(info.BelongsTo == null ? null : ((ActionInfo)Activator.CreateInstance(info.BelongsTo)).CryptPassphrase);
        var binder = (GenericBinder)Activator.CreateInstance(info.BinderType);
        binder.Load(step, context);

        var description = new StringBuilder();
        ((ActivityInfo)Activator.CreateInstance(activity)).DescribeStep(new DescribeStepArgs(description, binder));

        // An owned activity is saved under its action's tag, upper-cased, with ACTIVITY set to its
        // Id; a stand-alone activity is saved under its own Id, upper-cased.
        var saved = new AmlParam((info.BelongsTo?.GetCustomAttribute<ActionAttribute>().Tag ?? info.Id).ToUpperInvariant());
        if (info.BelongsTo != null)
            saved.Set("ACTIVITY", info.Id);
        binder.Save(saved, context);
        return (description.ToString(), saved.ToString());
    }

    static ActionInfo NewAction() => (ActionInfo)Activator.CreateInstance(Action);

    /// <summary>
    /// The action's tag is matched ignoring case, but its ACTIVITY value must equal an owned
    /// activity's Id exactly; without ACTIVITY the action's default activity is used. Other names
    /// match a legacy tag or a stand-alone Id, ignoring case. A null result makes Take throw
    /// KeyNotFoundException.
    /// </summary>
    static Type Find(AmlParam step)
    {
        var name = step.Element.Name.LocalName;
        var action = Action.GetCustomAttribute<ActionAttribute>();
        var activities = Plugin.GetTypes().Where(type => type.IsDefined(typeof(ActivityAttribute)));
        if (name.Equals(action.Tag, StringComparison.OrdinalIgnoreCase))
            return step.Has("ACTIVITY")
                ? activities.FirstOrDefault(type => type.GetCustomAttribute<ActivityAttribute>() is { } a && a.BelongsTo == Action && a.Id == step.GetString("ACTIVITY"))
                : action.DefaultActivity;
        return activities.FirstOrDefault(type =>
            name.Equals(type.GetCustomAttribute<LegacyActivityAttribute>()?.ActionTag, StringComparison.OrdinalIgnoreCase)
            || type.GetCustomAttribute<ActivityAttribute>() is { Type: ActivityType.Action } a && name.Equals(a.Id, StringComparison.OrdinalIgnoreCase));
    }
}

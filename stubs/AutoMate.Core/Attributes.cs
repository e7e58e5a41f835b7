// Stand-in for the AutoMate framework: the attributes that the designer reads off a plug-in's classes.
namespace AutoMate.Core.ActivityFramework.Attributes
{
    public enum ActionCategory { Automate }

    public enum LicenseType { NetLibrary }

    public enum ActivityType { Activity, Action }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionAttribute : Attribute
    {
        public string Tag { get; set; }
        public Type DefaultActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionMetadataAttribute : Attribute
    {
        public int HelpId { get; set; }
        public Type ResourceClass { get; set; }
        public string TitleResource { get; set; }
        public string DescriptionResource { get; set; }
        public string KeywordsResource { get; set; }
        public ActionCategory Category { get; set; }
        // Data for the real product's licensing; the stand-in only carries them.
        public string LicenseId { get; set; }
        public LicenseType LicenseNeeded { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Id { get; set; }
        public ActivityType Type { get; set; }
        public Type BelongsTo { get; set; }
        public Type BinderType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityMetadataAttribute : Attribute
    {
        public int HelpId { get; set; }
        public Type ResourceClass { get; set; }
        public string LabelResource { get; set; }
        public string TitleResource { get; set; }
        public string CategoryResource { get; set; }
        public string KeywordsResource { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class LegacyActivityAttribute : Attribute
    {
        public string ActionTag { get; set; }
    }
}

namespace AutoMate.Utilities.UI.Attributes
{
    /// <summary>How an enum value is written in AML.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public string Parameter { get; set; }
        public Type ResourceClass { get; set; }
    }

    /// <summary>A class whose instances a step keeps as its child elements.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SerializableClassAttribute : Attribute { }

    /// <summary>A property kept as an attribute of the object's element.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SerializablePropertyAttribute : Attribute { }
}

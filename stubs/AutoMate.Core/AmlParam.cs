// Stand-in for the AutoMate framework: one AML step, an element whose attributes are the step's parameters
// and whose child elements are its objects.
using System.Reflection;
using System.Xml.Linq;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Core.ActivityFramework;

public class AmlParam(XElement element)
{
    public AmlParam(string name) : this(new XElement(name)) { }

    public XElement Element { get; } = element;

    public static AmlParam Parse(string text) => new(XElement.Parse(text));

    public override string ToString() => Element.ToString(SaveOptions.DisableFormatting);

    public bool Has(string name) => Element.Attribute(name) != null;

    public string GetString(string name, string defaultValue = null) => Element.Attribute(name)?.Value ?? defaultValue;

    public bool GetBoolean(string name) => "yes".Equals(GetString(name), StringComparison.OrdinalIgnoreCase);

    /// <summary>The value whose [EnumMarkup] Parameter the step holds, case aside; else the default.</summary>
    public T GetEnum<T>(string name, T defaultValue) where T : struct, Enum =>
        Enum.GetValues<T>().Where(v => Markup(v).Equals(GetString(name), StringComparison.OrdinalIgnoreCase))
            .DefaultIfEmpty(defaultValue).First();

    public void Set(string name, object value) => Element.SetAttributeValue(name, value is Enum e ? Markup(e) : value ?? "");

    public IEnumerable<T> GetObjects<T>() where T : new() =>
        Element.Elements(typeof(T).Name.ToUpperInvariant()).Select(e =>
        {
            var item = new T();
            foreach (var property in Properties(typeof(T)))
                if (e.Attribute(property.Name.ToUpperInvariant()) is { } a)
                    property.SetValue(item, Convert.ChangeType(a.Value, property.PropertyType));
            return item;
        }).ToList();

    public void RemoveObjects() => Element.Elements().Remove();

    public void AddObjects<T>(IEnumerable<T> items)
    {
        foreach (var item in items)
            Element.Add(new XElement(typeof(T).Name.ToUpperInvariant(), Properties(typeof(T))
                .Select(property => new XAttribute(property.Name.ToUpperInvariant(), property.GetValue(item) ?? ""))));
    }

    static string Markup(Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<EnumMarkupAttribute>()?.Parameter ?? value.ToString();

    static IEnumerable<PropertyInfo> Properties(Type type) =>
        type.GetProperties().Where(property => property.IsDefined(typeof(SerializablePropertyAttribute)));
}

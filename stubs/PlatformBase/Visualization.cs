// Stand-in for the host's property grid attributes (torneTec.Visualization). The Localizable ones
// look their text up in the named resources of the named assembly.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    /// <summary>Help topic of a property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId) { HelpId = helpId; }

        public int HelpId { get; }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>Resolves a resource key from a base name and an assembly name.</summary>
    internal static class LocalizedText
    {
        internal static string Get(string key, string baseName, string assemblyName)
        {
            return new ResourceManager(baseName, Assembly.Load(assemblyName)).GetString(key);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizableDisplayNameAttribute(string key, string baseName, string assemblyName)
            : base(LocalizedText.Get(key, baseName, assemblyName)) { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string key, string baseName, string assemblyName)
            : base(LocalizedText.Get(key, baseName, assemblyName)) { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string m_BaseName;
        private readonly string m_AssemblyName;

        public LocalizableCategoryAttribute(string key, string baseName, string assemblyName, int sortOrder)
            : base(key)
        {
            m_BaseName = baseName;
            m_AssemblyName = assemblyName;
            SortOrder = sortOrder;
        }

        /// <summary>Order of the category in the grid.</summary>
        public int SortOrder { get; }

        protected override string GetLocalizedString(string value)
        {
            return LocalizedText.Get(value, m_BaseName, m_AssemblyName);
        }
    }

    /// <summary>Order of a property within its category.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int sortOrder) { SortOrder = sortOrder; }

        public int SortOrder { get; }
    }

    public enum DisplayFormat { Decimal, Hexadecimal, HexaDecimal = Hexadecimal }

    /// <summary>Number format the grid shows a value in.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DisplayFormatAttribute : Attribute
    {
        public DisplayFormatAttribute(DisplayFormat format) { Format = format; }

        public DisplayFormat Format { get; }
    }

    /// <summary>Unit the grid shows beside a value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UnitAttribute : Attribute
    {
        public UnitAttribute(string unit) { Unit = unit; }

        public string Unit { get; }
    }

    /// <summary>Makes a property editable only while the named property has the given value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; }

        public object Value { get; }
    }
}

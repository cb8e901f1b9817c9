/*
 * Holds what CommandLineParser reads from one options property: the long and short switch names,
 * the description printed by Usage, a default written before any switch is read, and a group that
 * Parse reports for each switch given.
 */
namespace VALNEVIK.Huxley.VersionIndependent.Utilities.App.CommandLineApplication
{
    using System;

    /// <summary>
    /// Declares the command-line switch that sets a property.
    /// </summary>
    internal class CommandLineArgumentAttribute : Attribute
    {
        /// <summary>
        /// Main looks for its operation group among the Group values that Parse collects from the
        /// switches given.
        /// </summary>
        public CommandLineArgumentAttribute(string name, string shortName, string description, string group)
        {
            Name = name;
            ShortName = shortName;
            Description = description;
            Group = group;
        }

        /// <summary>
        /// Chains with a null Group, so switches declared through this overload or the longer one
        /// add null to the set Parse returns.
        /// </summary>
        public CommandLineArgumentAttribute(
            string name, string shortName, string description, object defaultValue, string valueName)
            : this(name, shortName, description, null)
        {
            DefaultValue = defaultValue;
        }

        public CommandLineArgumentAttribute(
            string name, string shortName, string description, object defaultValue,
            bool optional, Type valueType, bool isFlag, string valueName)
            : this(name, shortName, description, defaultValue, valueName)
        {
        }

        public string Name { get; }
        public string ShortName { get; }
        public string Description { get; }
        /// <summary>
        /// A non-null value is written to the property by Parse before any switch is read, so it
        /// must be assignable to the property type.
        /// </summary>
        public object DefaultValue { get; }
        public string Group { get; }
    }

    /// <summary>
    /// The value type of a switch that takes no value.
    /// </summary>
    internal class Flag
    {
    }
}

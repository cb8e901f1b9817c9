/*
 * Binds command-line arguments to an options object through reflection over its attributed public
 * properties. Switches collects the property/attribute pairs; Parse writes defaults and then walks
 * the arguments left to right, matching each against a long or short name and consuming a value
 * where the type needs one; Usage prints one line for each switch. The set of groups that Parse
 * returns lets the caller tell which kinds of switch were given.
 */
namespace VALNEVIK.Huxley.VersionIndependent.Utilities.App.CommandLineApplication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Fills an options object from the command line by reading its CommandLineArgument attributes.
    /// </summary>
    internal static class CommandLineParser
    {
        /// <summary> Sets the defaults, then the switches given; returns the groups of those switches. </summary>
        public static ISet<string> Parse(string[] args, object options)
        {
            var switches = Switches(options.GetType());
            // Defaults go in first so that any switch given later overrides them.
            foreach (var (property, attribute) in switches.Where(s => s.Attribute.DefaultValue != null))
            {
                property.SetValue(options, attribute.DefaultValue);
            }

            var groups = new HashSet<string>();
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                // Matching is exact and case-sensitive on the whole argument, so "-user" never
                // matches a short name "u". An empty ShortName is skipped so a lone "-" matches
                // nothing. With no match, FirstOrDefault yields a tuple whose property is null.
                var (property, attribute) = switches.FirstOrDefault(s => arg == "--" + s.Attribute.Name
                    || (s.Attribute.ShortName != "" && arg == "-" + s.Attribute.ShortName));
                if (property == null)
                {
                    throw new ArgumentException($"Unknown switch '{arg}'.");
                }

                groups.Add(attribute.Group);
                var type = property.PropertyType;
                // A bool switch takes the next argument only if it parses as a bool: "--log-info
                // false" sets false and consumes "false", while "--log-info --install" sets true
                // and leaves "--install" to the next pass.
                if (type == typeof(bool) && !(i + 1 < args.Length && bool.TryParse(args[i + 1], out _)))
                {
                    property.SetValue(options, true);
                    continue;
                }

                // The next argument is consumed as the value even if it looks like a switch.
                var value = ++i < args.Length ? args[i] : throw new ArgumentException($"Switch '{arg}' needs a value.");
                // Enum.Parse would also accept numeric strings such as "5", so the value is first
                // checked case-insensitively against the declared names.
                if (type.IsEnum && !Enum.GetNames(type).Contains(value, StringComparer.OrdinalIgnoreCase))
                {
                    throw new ArgumentException($"'{value}' is not a valid value for '{arg}'.");
                }

                // If Convert.ChangeType cannot convert, the exception it throws is not an
                // ArgumentException, so Main maps it to UnknownError.
                property.SetValue(options, type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type));
            }

            return groups;
        }

        /// <summary> One line a switch: its names and description. </summary>
        public static string Usage(Type optionsType)
        {
            // Names are padded to 30 characters so that descriptions line up in one column.
            return string.Join(Environment.NewLine, Switches(optionsType).Select(s =>
                ("--" + s.Attribute.Name + (s.Attribute.ShortName == "" ? "" : ", -" + s.Attribute.ShortName))
                    .PadRight(30) + s.Attribute.Description));
        }

        private static List<(PropertyInfo Property, CommandLineArgumentAttribute Attribute)> Switches(Type type)
        {
            // Properties come in reflection order, which sets both the Usage order and which
            // switch wins when names collide.
            return type.GetProperties()
                .Select(p => (p, p.GetCustomAttribute<CommandLineArgumentAttribute>()))
                .Where(s => s.Item2 != null)
                .ToList();
        }
    }
}

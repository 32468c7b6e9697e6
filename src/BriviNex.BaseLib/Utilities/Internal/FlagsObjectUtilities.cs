using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Provides utility methods associated with flags (properties of type <see cref="bool" />) defined as properties of a .NET class.
    /// These methods are generally similar to those that operate on enumerations, with the exception that arbitrary .NET types are supported.
    /// </summary>
    [ComVisible(false)]
    public static class FlagsObjectUtilities
    {
        /// <summary>
        /// Clears all flags (all properties of type <see cref="bool" />) to <c>false</c>.
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        public static void ClearAllFlags([NotNull] object flagsObject)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            SetAllFlags(flagsObject, false);
        }

        /// <summary>
        /// Clears a flag with the specified name (i.e. calls the setter on the property identified by <paramref name="flagName" /> with parameter <c>false</c>).
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        /// <param name="flagName">The flag name.</param>
        /// <exception cref="ArgumentException"><paramref name="flagName"/> refers to a property that does not exist or whose type is not <see cref="bool" />..</exception>
        public static void ClearFlag([NotNull] object flagsObject, [NotNull] string flagName)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            Always.RequiresNotNull(flagName, nameof(flagName));
            SetFlag(flagsObject, flagName, false);
        }

        /// <summary>
        /// Returns a formatted string of flag values defined by the specified object.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Order of values, as they appear in the returned string, does not correspond to the order
        /// or appearance of the flags in the source type. Instead, it corresponds to the order
        /// in which the flags were discovered by reflection.
        /// </para>
        /// </remarks>
        [NotNull]
        public static string Format([NotNull] object flagsObject)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            // Only flags that are currently true are listed, comma-separated with no spaces; an
            // object with no flags set gives an empty string.
            return String.Join(",", GetNames(flagsObject.GetType()).Where(s => GetFlag(flagsObject, s)));
        }

        /// <summary>
        /// Gets the value of a flag with the specified name (i.e. calls the getter on the property identified by <paramref name="flagName" />).
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        /// <param name="flagName">The flag name.</param>
        /// <exception cref="ArgumentException"><paramref name="flagName"/> refers to a property that does not exist or whose type is not <see cref="bool" />.</exception>
        public static bool GetFlag([NotNull] object flagsObject, [NotNull] string flagName)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            Always.RequiresNotNull(flagName, nameof(flagName));
            // GetPropertyInfo only finds a public instance property of type bool, so the cast
            // cannot fail for the property it returns.
            return (bool) GetPropertyInfo(flagsObject.GetType(), flagName).GetValue(flagsObject);
        }

        /// <summary>
        /// Gets the read-only list of names of flags, i.e. list of names of properties of type
        /// <see cref="bool" /> of the specified type including inherited.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Only public instance properties are searched. Indexed properties are not returned.
        /// </para>
        /// <para>
        /// The list returned is read-only. Modification operations, e.g. to the <see cref="IList{T}.Add" /> method,
        /// are not supported and will throw exceptions.
        /// </para>
        /// </remarks>
        [NotNull, ItemNotNull]
        public static IReadOnlyList<string> GetNameList([NotNull] Type flagsType)
        {
            Always.RequiresNotNull(flagsType, nameof(flagsType));
            return GetNames(flagsType).AsIReadOnlyList();
        }

        /// <summary>
        /// Gets the collection of names of flags, i.e. names of properties of type
        /// <see cref="bool" /> of the specified type including inherited.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Only public instance properties are searched. Indexed properties are not returned.
        /// </para>
        /// </remarks>
        [NotNull, ItemNotNull]
        public static IEnumerable<string> GetNames([NotNull] Type flagsType)
        {
            Always.RequiresNotNull(flagsType, nameof(flagsType));

            return flagsType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(info => (info.PropertyType == typeof(bool)) && (info.GetIndexParameters().Length == 0))
                .Select(info => info.Name);
        }

        /// <summary>
        /// Gets a string that describes the multiple choice option with the specified single choice option.
        /// </summary>
        [NotNull]
        public static string MultipleChoiceString([NotNull] string singleChoice)
        {
            Always.RequiresNotNull(singleChoice, nameof(singleChoice));
            // ReSharper disable once FormatStringProblem
            return String.Format("[{0}[,{1}]...]", singleChoice, singleChoice);
        }

        /// <summary>
        /// Gets a string that describes the set of valid names, delimited by '|', for use in help locations.
        /// </summary>
        [NotNull]
        public static string NameChoiceString([NotNull] Type flagsType)
        {
            Always.RequiresNotNull(flagsType, nameof(flagsType));

            return string.Join(@"|", GetNames(flagsType));
        }

        /// <summary>
        /// Parses the specified comma-separated list of names and modifies the content of the specified flags object.
        /// Names not included in the specified string are set to <c>false</c>.
        /// Parsing is case-sensitive and does not support abbreviations.
        /// </summary>
        /// <param name="value">The comma-separated list of names to parse.</param>
        /// <param name="flagsObject">The flags object to modify. The type of flags structure is determined from this argument.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void Parse([NotNull] string value, [NotNull] object flagsObject)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));

            Parse(value, false, flagsObject);
        }
        
        /// <summary>
        /// Parses the specified comma-separated list of names and modifies the content of the specified flags object.
        /// Names not included in the specified string are set to <c>false</c>.
        /// Parsing does not support abbreviations.
        /// </summary>
        /// <param name="value">The comma-separated list of names to parse.</param>
        /// <param name="ignoreCase">Whether to ignore character casing when searching for flag names.</param>
        /// <param name="flagsObject">The flags object to modify. The type of flags structure is determined from this argument.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void Parse([NotNull] string value, bool ignoreCase, [NotNull] object flagsObject)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));

            Parse(value, ignoreCase, false, flagsObject);
        }

        /// <summary>
        /// Parses the specified comma-separated list of names and modifies the content of the specified flags object.
        /// Names not included in the specified string are set to <c>false</c>.
        /// </summary>
        /// <param name="value">The comma-separated list of names to parse.</param>
        /// <param name="ignoreCase">Whether to ignore character casing when searching for flag names.</param>
        /// <param name="abbreviations">Parameter ignored; abbreviations are no longer supported (left just for compatibility).</param>
        /// <param name="flagsObject">The flags object to modify. The type of flags structure is determined from this argument.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void Parse([NotNull] string value, bool ignoreCase, bool abbreviations, [NotNull] object flagsObject)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));

            // Forced to false, so the details added to a parse error always say that abbreviations
            // are not allowed.
            abbreviations = false;

            Type flagsType = flagsObject.GetType();
            IReadOnlyList<string> nameList = GetNameList(flagsType);

            // We have two phases: First, we gather all names to an unique string collection and then convert them back to flags.

            HashSet<string> names = new HashSet<string>();

            // An empty value parses to no names, so every flag ends up cleared.
            if (!String.IsNullOrEmpty(value)) // i.e. length > 0
            {
                // Each part is trimmed, so "A, B" matches A and B; an empty part such as the one
                // in "A,,B" matches no name and throws.
                foreach (string part in value.Split(','))
                {
                    string trimmedPart = part.Trim();

                    // The matched name is taken from the type's own list, so with ignoreCase "a"
                    // is stored under its declared spelling.
                    string name = nameList.FirstOrDefault(s => s.Equals(trimmedPart, ignoreCase
                        ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture));

                    if (name == null)
                    {
                        ArgumentException argumentException = new ArgumentException($"Flags list element \"{trimmedPart}\" is not one of the named flags defined by the type \"{flagsType}\".", nameof(value));
                        AddParseExceptionDetails(argumentException, flagsType, ignoreCase, abbreviations);
                        throw argumentException.SetErrorId("BriviNex.{ECEE310F}");
                    }

                    // The set drops duplicates, so "A,A" sets A once.
                    names.Add(name);
                }
            }

            // All names are checked before anything is changed, so an invalid name throws and
            // leaves the object untouched.
            ClearAllFlags(flagsObject);
            names.ForAll(s => SetFlag(flagsObject, s));
        }
        
        /// <summary>
        /// Gets the read-only list of names of flags, i.e. list of names of properties of type
        /// <see cref="bool" /> of the specified type including inherited.
        /// </summary>
        [NotNull, ItemNotNull]
        public static IEnumerable<string> GetNames<TFlags>()
        {
            return GetNames(typeof(TFlags));
        }

        /// <summary>
        /// Sets all flags (all properties of type <see cref="bool" />) to <c>true</c>.
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        public static void SetAllFlags([NotNull] object flagsObject)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            SetAllFlags(flagsObject, true);
        }

        /// <summary>
        /// Sets all flags (all properties of type <see cref="bool" />) to the specified value.
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        /// <param name="value">The new value to be assigned to all flags.</param>
        public static void SetAllFlags([NotNull] object flagsObject, bool value)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));

            GetNames(flagsObject.GetType())
                .Where(s => GetPropertyInfo(flagsObject.GetType(), s).CanWrite)
                .ForAll(s => SetFlag(flagsObject, s, value));
        }

        /// <summary>
        /// Sets a flag with the specified name (i.e. calls the setter on the property identified by <paramref name="flagName" /> with parameter <c>true</c>).
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        /// <param name="flagName">The flag name.</param>
        /// <exception cref="ArgumentException"><paramref name="flagName"/> refers to a property that does not exist or whose type is not <see cref="bool" />.</exception>
        public static void SetFlag([NotNull] object flagsObject, [NotNull] string flagName)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            Always.RequiresNotNull(flagName, nameof(flagName));
            
            SetFlag(flagsObject, flagName, true);
        }
        
        /// <summary>
        /// Sets a flag with the specified name to the specified value (i.e. calls the setter on the property identified by <paramref name="flagName" />).
        /// </summary>
        /// <param name="flagsObject">The object that defines the flags.</param>
        /// <param name="flagName">The flag name.</param>
        /// <param name="value">The value of the flag to set.</param>
        /// <exception cref="ArgumentException"><paramref name="flagName"/> refers to a property that does not exist or whose type is not <see cref="bool" />.</exception>
        public static void SetFlag([NotNull] object flagsObject, [NotNull] string flagName, bool value)
        {
            Always.RequiresNotNull(flagsObject, nameof(flagsObject));
            Always.RequiresNotNull(flagName, nameof(flagName));

            GetPropertyInfo(flagsObject.GetType(), flagName).SetValue(flagsObject, value);
        }
        
        /// <summary>
        /// Adds details to the specified exception describing valid names supported by the specified type.
        /// </summary>
        private static void AddParseExceptionDetails([NotNull] ArgumentException argumentException, [NotNull] Type flagsType, bool ignoreCase, bool abbreviations)
        {
            argumentException.AddDetail("Valid names: " +
                string.Join(@", ", GetNames(flagsType).Ellipt(10, "...")) + ".");

            List<string> options = new List<string>();
            if (!ignoreCase) options.Add("The value is case-sensitive.");
            if (!abbreviations) options.Add("Abbreviations are not allowed.");
            if (options.Count > 0)
                argumentException.AddDetail(String.Join(" ", options));
        }

        /// <summary>
        /// Gets property information of a specified flag.
        /// </summary>
        [NotNull]
        public static PropertyInfo GetPropertyInfo([NotNull] Type flagsType, [NotNull] string flagName)
        {
            Always.RequiresNotNull(flagsType, nameof(flagsType));
            Always.RequiresNotNull(flagName, nameof(flagName));
            
            // Requires a public instance property of type bool with no index parameters.
            return flagsType.GetRequiredProperty(flagName, BindingFlags.Instance | BindingFlags.Public, null, typeof(bool), Array.Empty<Type>(), null);
        }
    }
}

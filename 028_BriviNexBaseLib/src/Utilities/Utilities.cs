/*
 * Collects static helpers that are shared across the library: array and GUID matching, type-name
 * and type-code formatting, environment lookups, value conversion, exception handling and string
 * formatting. Type names are split at '[', '&' and '*', and each bracketed argument list is
 * handled by a recursive call, with every segment rendered through a TypeNameFormatInfo. The
 * conversion helpers call Convert.ChangeType and rethrow its failures with messages taken from
 * Resource1. Resource1's lazily created ResourceManager and its settable Culture are the shared
 * state behind every localized message here. ExceptionUtilities uses AggregateExceptionUtilities
 * to fold several exceptions into one, and EnvironmentUtilities assembles an ordered list of
 * temporary-directory candidates from environment variables and the current directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class AttributeUtilities
    {
        /// <summary>
        /// Concatenates two attribute arrays into a new array, with the first array's elements
        /// first: for lengths 2 and 3 the result has 5 slots and the added attributes sit at
        /// indices 2 to 4. When either side is null, the other array is returned as the same
        /// instance rather than as a copy, so two nulls give null and callers must not assume they
        /// own the result.
        /// </summary>
        [CanBeNull]
        public static Attribute[] AddAttributes([CanBeNull] Attribute[] attributes, [CanBeNull] Attribute[] addedAttributes)
        {
            if (attributes == null)
            {
                return addedAttributes;
            }
            if (addedAttributes == null)
            {
                return attributes;
            }
            var newArray = new Attribute[attributes.Length + addedAttributes.Length];
            for (var ordinal = 0; ordinal < attributes.Length; ordinal++)
            {
                newArray[ordinal] = attributes[ordinal];
            }
            for (var ordinal = 0; ordinal < addedAttributes.Length; ordinal++)
            {
                newArray[ordinal + attributes.Length] = addedAttributes[ordinal];
            }
            return newArray;
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class GuidUtilities
    {
        /// <summary>
        /// Guid.Empty on either side acts as a wildcard, so Match(Guid.Empty, g) and Match(g,
        /// Guid.Empty) are true for any g. Only when both values are non-empty must they be equal.
        /// </summary>
        public static bool Match(Guid first, Guid second)
        {
            if (first == Guid.Empty)
            {
                return true;
            }
            if (second == Guid.Empty)
            {
                return true;
            }
            return first == second;
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class TypeUtilitiesR
    {
        /// <summary>
        /// Returns nullTypeText for a null type. Otherwise the type's StandardTypeName goes through
        /// the format info's FormatTypeName. When withDelegateParameters is set and the type is a
        /// delegate, the parameter list of its Invoke method is appended in parentheses, giving
        /// Name(parameters); for any other type the flag has no effect.
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string TypeToString([CanBeNull] Type type, [NotNull] [LocalizationRequired(true)] string nullTypeText, bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(nullTypeText, "nullTypeText");
            ContractUtils.EnsuresNotNullResult<string>();

            if (type == null)
            {
                return nullTypeText;
            }
            var sb = new StringBuilder();
            // Add friendly type name, possibly with type arguments
            sb.Append(typeNameFormatInfo.FormatTypeName(type.StandardTypeName()));

            if (withDelegateParameters)
            {
                if (type.IsToolDelegate())
                {
                    var invokeMethod = ToolReflectionExtensions.GetInvokeMethod(type);
                    System.Diagnostics.Debug.Assert(invokeMethod != null);

                    sb.Append("(");
                    sb.Append(ParameterInfoR.ParameterListToString(invokeMethod.GetParameters(), typeNameFormatInfo));
                    sb.Append(")");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Splits the name at '[', '&amp;' and '*'. Text between markers goes through
        /// FormatElementaryTypeName, '&amp;' and '*' are copied unchanged, and each bracketed
        /// argument list is rendered inside angle brackets by a recursive call. Tracing
        /// "A[B]&amp;": "A" is formatted, then "B" is formatted recursively and wrapped as
        /// "&lt;...&gt;". Next an empty segment is formatted before '&amp;' is appended, and
        /// another empty segment after it.
        /// </summary>
        [NotNull]
        public static string FormatTypeName([NotNull] string typeName, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(typeName, "typeName");
            ContractUtils.EnsuresNotNullResult<string>();

            // first, process any type arguments
            var sb = new StringBuilder();
            var startIndex = 0;
            Type staticElementaryTypes = null;
            // Every segment, including those inside nested argument lists, uses this one adapted
            // format info, because the recursive call receives it in place of the caller's.
            var adaptedFormatInfo = TypeNameFormatInfo.AdaptToStaticElementaryTypes(typeNameFormatInfo, staticElementaryTypes);

            while (true)
            {
                // Search for either "[" (start of type arguments) or "&" or "*" (more elementary types)
                var startPos = typeName.IndexOfAny(new[]{'[', '&', '*'}, startIndex);
                // With no marker left, the rest of the name is the final segment; it is empty when
                // the name ends in a marker.
                if (startPos == -1)
                {
                    string typeNamePart0 = typeName.Substring(startIndex);
                    sb.Append(adaptedFormatInfo.FormatElementaryTypeName(typeNamePart0));
                    break;
                }
                string typeNamePart = typeName.Substring(startIndex, startPos - startIndex);
                sb.Append(adaptedFormatInfo.FormatElementaryTypeName(typeNamePart));
                char ch = typeName[startPos];
                switch (ch)
                {
                    case '[':
                        // The search takes the ']' that matches the '[', allowing for nesting. The
                        // argument text between the brackets is formatted by a recursive call with
                        // the same adapted format info.
                        var endPos = FindMatchingBracket(typeName, startPos);
                        System.Diagnostics.Debug.Assert(endPos != -1);
                        sb.Append("<");
                        var typeArgumentText = typeName.Substring(startPos + 1, endPos - startPos - 1);
                        var postProcessedArgumentText = FormatTypeName(typeArgumentText, adaptedFormatInfo);
                        sb.Append(postProcessedArgumentText);
                        sb.Append(">");
                        // Scanning resumes after the closing bracket, so the argument text already
                        // handled by the recursive call is not scanned again at this level.
                        startIndex = endPos + 1;
                        break;
                    default:
                        sb.Append(ch);
                        startIndex = startPos + 1;
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Counts bracket depth from the opening bracket at openPos, so depth is 1 right after it.
        /// Returns the index where depth falls back to 0, or -1 when the brackets never balance.
        /// For "A[B[C]]" with openPos 1, depth goes 1, 2, 1, 0 and the result is 6.
        /// </summary>
        private static int FindMatchingBracket([NotNull] string text, int openPos)
        {
            var depth = 0;
            for (var i = openPos; i < text.Length; i++)
            {
                if (text[i] == '[')
                {
                    depth++;
                }
                else if (text[i] == ']' && --depth == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks up an alias first, then a friendly name for whatever that lookup produced. Each
        /// step falls back to its own input when its lookup yields null, so a name with neither
        /// mapping comes back unchanged.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string FormatElementaryTypeName([NotNull] string typeName, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(typeName, "typeName");
            ContractUtils.EnsuresNotNullResult<string>();

            string baseTypeName = typeNameFormatInfo.TryGetAlias(typeName);
            if (baseTypeName == null)
            {
                baseTypeName = typeName;
            }
            string friendlyTypeName = typeNameFormatInfo.TryGetFriendlyTypeName(baseTypeName);
            if (friendlyTypeName == null)
            {
                friendlyTypeName = baseTypeName;
            }
            return friendlyTypeName;
        }

        /// <summary>
        /// Finds the generic method GetValueTypeCloneInternal by its name string, closes it over
        /// the runtime type of value and invokes it through reflection. Renaming that method makes
        /// the lookup fail, and the result is then null. A null value returns null without any
        /// reflection.
        /// </summary>
        [CanBeNull]
        public static object GetValueTypeClone([CanBeNull] object value)
        {
            if (value == null)
            {
                return null;
            }
            var type = value.GetType();
            var methodInfo = typeof(TypeUtilitiesR).GetMethod("GetValueTypeCloneInternal");
            if (methodInfo != null)
            {
                return methodInfo.MakeGenericMethod(type).Invoke(null, new object[] { value });
            }
            return null;
        }

        /// <summary>
        /// Returns its argument unchanged. It is public because Type.GetMethod(string) in
        /// GetValueTypeClone searches public members only.
        /// </summary>
        [CanBeNull]
        public static T GetValueTypeCloneInternal<T>([CanBeNull] T value)
        {
            return value;
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class UriTemplateUtilities
    {
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings")]
        public static string FormatUriTemplateString([NotNull] string scheme, int port, [NotNull] string path)
        {
            ContractUtils.RequiresNotNull(scheme, "scheme");
            Contract.Requires<ArgumentOutOfRangeException>((port >= -1) && (port <= 0xffff), "value");
            ContractUtils.RequiresNotNull(path, "path");
            ContractUtils.EnsuresNotNullResult<string>();

            return scheme + "://" + "{0}" + ((port == -1) ? "" : ":" + port) + path;
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class AggregateExceptionUtilities
    {
        /// <summary>
        /// Wraps the exceptions in an AggregateException that carries the localized message from
        /// Resource1. The precondition requires at least one element.
        /// </summary>
        [NotNull]
        public static AggregateException Create([NotNull] IEnumerable<Exception> innerExceptions)
        {
            ContractUtils.RequiresNotNull(innerExceptions, "innerExceptions");
            Contract.Requires(innerExceptions.ToList().Count > 0);
            ContractUtils.EnsuresNotNullResult<AggregateException>();

            return new AggregateException(Resource1.AggregateExceptionUtilities_Create_Message, innerExceptions);
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class EnvironmentUtilities
    {
        /// <summary>
        /// Collects candidates in priority order: user TEMP and TMP first, then runner,
        /// library-specific and development-root variables. Next comes the common application data
        /// folder, but only when nothing was found, and last a path derived from the current
        /// directory. Duplicates are kept, and AddPath filters out empty values and the Windows
        /// directory.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static IEnumerable<string> GetTemporaryDirectories()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

            var list = new List<string>();

            // Temp/Tmp variables, classic, among the highest priority.
            AddPath(list, SafeGetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User));
            AddPath(list, SafeGetEnvironmentVariable("TMP", EnvironmentVariableTarget.User));

            // RUNNER_TEMP variables, for GitHub runners
            AddPath(list, SafeGetEnvironmentVariable("RUNNER_TEMP", EnvironmentVariableTarget.User));
            AddPath(list, SafeGetEnvironmentVariable("RUNNER_TEMP", EnvironmentVariableTarget.Machine));
            AddPath(list, SafeGetEnvironmentVariable("RUNNER_TEMP", EnvironmentVariableTarget.Process));

            // BaseLib.TemporaryPath variables
            AddPath(list, SafeGetEnvironmentVariable(@"BriviNex\BaseLib\TemporaryPath", EnvironmentVariableTarget.User));
            AddPath(list, SafeGetEnvironmentVariable(@"BriviNex\BaseLib\TemporaryPath", EnvironmentVariableTarget.Machine));

            AddPath(list, SafeGetEnvironmentVariable("OpcBaseLibTempPath", EnvironmentVariableTarget.User));
            AddPath(list, SafeGetEnvironmentVariable("OpcBaseLibTempPath", EnvironmentVariableTarget.Machine));

            // Variables based on the development root (user / machine)
            AddPath(list, SafeGetEnvironmentVariable(@"Assembla\OpcFoundation\BaseLib\DevelopmentRoot", EnvironmentVariableTarget.User));
            AddPath(list, SafeGetEnvironmentVariable(@"Assembla\OpcFoundation\BaseLib\DevelopmentRoot", EnvironmentVariableTarget.Machine));
            // Here the variable is only tested for presence. When it is set, the relative path
            // Test\Temp is added, which resolves against the current directory of whoever uses it.
            AddPath(list, SafeGetEnvironmentVariable("OpcBaseLibDevelopmentRoot", EnvironmentVariableTarget.User) == null ? null : @"Test\Temp");
            AddPath(list, SafeGetEnvironmentVariable("OpcBaseLibDevelopmentRoot", EnvironmentVariableTarget.Machine) == null ? null : @"Test\Temp");

            // DoNotVerify returns the folder path without checking that the folder exists.
            if (list.Count == 0)
            {
                AddPath(list, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify));
            }

            // Default option, when all else fails.
            string currentDirectory = SafeGetCurrentDirectory();
            if (currentDirectory != null)
            {
                // Trailing separators are trimmed before PathUtilities.GetPathName is applied, so
                // "C:\work\" and "C:\work" produce the same entry.
                AddPath(list, PathUtilities.GetPathName(currentDirectory.TrimEnd(PathUtilities.Slash)));
            }

            return list;
        }

        /// <summary>
        /// Returns null instead of throwing when the current directory cannot be read because of an
        /// I/O or security error; any other exception still propagates.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string SafeGetCurrentDirectory()
        {
            try
            {
                return Environment.CurrentDirectory;
            }
            catch (IOException) // e.g. if the directory was removed.
            {
                return null;
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null both when the variable is not set for the given target and when reading it
        /// raises a SecurityException, so callers only need to test for null.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string SafeGetEnvironmentVariable([NotNull] string variable, EnvironmentVariableTarget target)
        {
            ContractUtils.RequiresNotNull(variable, "variable");

            try
            {
                return Environment.GetEnvironmentVariable(variable, target);
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <summary>
        /// Skips null, empty and any value starting with C:\WINDOWS in any letter case, such as
        /// "c:\windows\temp". Everything else is appended without a duplicate check, so insertion
        /// order remains the priority order.
        /// </summary>
        private static void AddPath([NotNull] List<string> stringList, [CanBeNull] string value)
        {
            ContractUtils.RequiresNotNull(stringList, "stringList");

            // Avoid anything from the Windows directory
            if (String.IsNullOrEmpty(value) ||
                value.StartsWith(@"C:\WINDOWS", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            stringList.Add(value);
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    internal class NamespaceDoc
    {
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class ConvertUtilities
    {
        /// <summary>
        /// Converts through EnrichedChangeType using the current culture. FormatException and
        /// OverflowException are replaced by the same exception type with a localized message
        /// naming the value, and the original is kept as the inner exception. The ArgumentException
        /// that EnrichedChangeType raises for invalid casts passes through unwrapped.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "BriviNex.BaseLib.Utilities.ConvertUtilities.EnrichedChangeType(System.Object,System.Type)")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static object CheckedChangeType([CanBeNull] object value, [NotNull] Type conversionType)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
            
            // Note: Does not work with DBNull!
            try
            {
                checked
                {
                    return EnrichedChangeType(value, conversionType);
                }
            }
            catch (FormatException exception)
            {
                throw new FormatException(ChangeTypeFormatExceptionDetail(value), exception);
            }
            catch (OverflowException exception)
            {
                throw new OverflowException(ChangeTypeOverflowExceptionDetail(value), exception);
            }
        }

        /// <summary>
        /// Wraps exceptions the same way as the overload above and passes the format provider on to
        /// Convert.ChangeType; a null provider is handed over as it is.
        /// </summary>
        [CanBeNull]
        public static object CheckedChangeType([CanBeNull] object value, [NotNull] Type conversionType, [CanBeNull] IFormatProvider provider)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
            
            // Note: Does not work with DBNull!
            try
            {
                checked
                {
                    return EnrichedChangeType(value, conversionType, provider);
                }
            }
            catch (FormatException exception)
            {
                throw new FormatException(ChangeTypeFormatExceptionDetail(value), exception);
            }
            catch (OverflowException exception)
            {
                throw new OverflowException(ChangeTypeOverflowExceptionDetail(value), exception);
            }
        }

        /// <summary>
        /// Calls Convert.ChangeType and turns ArgumentOutOfRangeException and InvalidCastException
        /// into an ArgumentException whose message names the value and the target type and whose
        /// parameter name is "0". FormatException and OverflowException are not caught here, which
        /// lets CheckedChangeType wrap them.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Convert.ChangeType(System.Object,System.Type)")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static object EnrichedChangeType([CanBeNull] object value, [NotNull] Type conversionType)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
            
            try
            {
                return Convert.ChangeType(value, conversionType);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException(ChangeTypeExceptionDetail(value, conversionType), "0", exception);
            }
            catch (InvalidCastException exception)
            {
                throw new ArgumentException(ChangeTypeExceptionDetail(value, conversionType), "0", exception);
            }
        }

        /// <summary>
        /// Takes a format provider but otherwise maps exceptions exactly like the overload above.
        /// </summary>
        [CanBeNull]
        public static object EnrichedChangeType([CanBeNull] object value, [NotNull] Type conversionType, [CanBeNull] IFormatProvider provider)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
            
            try
            {
                return Convert.ChangeType(value, conversionType, provider);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException(ChangeTypeExceptionDetail(value, conversionType), "0", exception);
            }
            catch (InvalidCastException exception)
            {
                throw new ArgumentException(ChangeTypeExceptionDetail(value, conversionType), "0", exception);
            }
        }

        /// <summary>
        /// Formats the message with the current culture and wraps the value in ObjectFormatter; the
        /// resource string decides where the value and the type appear.
        /// </summary>
        [NotNull]
        private static string ChangeTypeExceptionDetail([CanBeNull] object value, [NotNull] Type conversionType)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, Resource1.ConvertUtilities_CheckedChangeType_ExceptionDetail_Object_Type, new ObjectFormatter(value), conversionType);
        }

        [NotNull]
        private static string ChangeTypeFormatExceptionDetail([CanBeNull] object value)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, Resource1.ConvertUtilities_ChangeTypeFormatExceptionDetail, new ObjectFormatter(value));
        }

        [NotNull]
        private static string ChangeTypeOverflowExceptionDetail([CanBeNull] object value)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, Resource1.ConvertUtilities_CheckedChangeType_OverflowExceptionDetail, new ObjectFormatter(value));
        }

        private static void ChangeTypePrecheck([CanBeNull] object value, [NotNull] Type conversionType)
        {
            ContractUtils.RequiresNotNull(conversionType, "conversionType");
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Gives strongly typed access to the Resource1 string table embedded in this assembly. Every
    /// string property reads through one shared ResourceManager and the shared Culture.
    /// </summary>
    [DebuggerNonUserCode]
    public class Resource1 {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    ResourceManager temp = new ResourceManager("BriviNex.BaseLib.Utilities.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AggregateExceptionUtilities_Create_Message {
            get {
                return ResourceManager.GetString("AggregateExceptionUtilities_Create_Message", resourceCulture);
            }
        }
        
        public static string ArrayUtilities_Add_NotSingleDimensional {
            get {
                return ResourceManager.GetString("ArrayUtilities_Add_NotSingleDimensional", resourceCulture);
            }
        }

        public static string ConvertUtilities_ChangeTypeFormatExceptionDetail {
            get {
                return ResourceManager.GetString("ConvertUtilities_ChangeTypeFormatExceptionDetail", resourceCulture);
            }
        }
        
        public static string ConvertUtilities_CheckedChangeType_ExceptionDetail_Object_Type {
            get {
                return ResourceManager.GetString("ConvertUtilities_CheckedChangeType_ExceptionDetail_Object_Type", resourceCulture);
            }
        }

        public static string ConvertUtilities_CheckedChangeType_OverflowExceptionDetail {
            get {
                return ResourceManager.GetString("ConvertUtilities_CheckedChangeType_OverflowExceptionDetail", resourceCulture);
            }
        }

        public static string ExceptionUtilities_SingleOrAggregate_SingleExceptionNull {
            get {
                return ResourceManager.GetString("ExceptionUtilities_SingleOrAggregate_SingleExceptionNull", resourceCulture);
            }
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
    public static class TypeCodeUtilities
    {
        #region Class invariant

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(ConvertTypes != null);
        }

        #endregion

        #region Private static fields

        /// <summary>
        /// The array is indexed by the numeric TypeCode value: Empty (0) maps to null, Object (1)
        /// to object, Int32 (9) to int and String (18) to string. Slot 17 has no TypeCode member
        /// and holds object so that String lands at index 18.
        /// </summary>
        [NotNull]
        private static readonly Type[] ConvertTypes = {
                                                          null,
                                                          typeof(object),
                                                          typeof(DBNull),
                                                          typeof(bool),
                                                          typeof(char),
                                                          typeof(sbyte),
                                                          typeof(byte),
                                                          typeof(short),
                                                          typeof(ushort),
                                                          typeof(int),
                                                          typeof(uint),
                                                          typeof(long),
                                                          typeof(ulong),
                                                          typeof(float),
                                                          typeof(double),
                                                          typeof(decimal),
                                                          typeof(DateTime),
                                                          typeof(object),
                                                          typeof(string)
                                                      };

        #endregion

        #region Public static methods

        /// <summary>
        /// Type.GetTypeCode returns TypeCode.Empty for a null type, and for an enum type it returns
        /// the code of the underlying integer type.
        /// </summary>
        public static TypeCode FromType([CanBeNull] Type type)
        {
            return Type.GetTypeCode(type);
        }

        /// <summary>
        /// Indexes the table directly, so Empty gives null and any value outside 0 to 18 throws
        /// IndexOutOfRangeException.
        /// </summary>
        [CanBeNull]
        public static Type GetType(TypeCode typeCode)
        {
            return ConvertTypes[(int) typeCode];
        }

        /// <summary>
        /// Empty is the only defined code whose table entry is null, so ruling it out by
        /// precondition makes the non-null result hold for every other defined code.
        /// </summary>
        [NotNull]
        public static Type GetTypeNonNull(TypeCode typeCode)
        {
            Contract.Requires(typeCode != TypeCode.Empty, "The type code must not be empty.");
            ContractUtils.EnsuresNotNullResult<Type>();

            return GetType(typeCode);
        }

        #endregion
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class ActivatorUtilities
    {
        /// <summary>
        /// Passes a null binder and a null culture, so the default binder picks the constructor
        /// that matches args under bindingAttr and the current culture is used. A null args selects
        /// a parameterless constructor.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static object CreateInstance([NotNull] Type type, BindingFlags bindingAttr, [CanBeNull] object[] args)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<object>();

            return Activator.CreateInstance(type, bindingAttr, null, args, null);
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class ExceptionUtilities
    {
        /// <summary>
        /// Walks the sequence and throws InvalidOperationException at the first null element,
        /// without visiting the elements after it. An empty sequence passes.
        /// </summary>
        public static void CheckExceptions([NotNull] IEnumerable<Exception> exceptions)
        {
            ContractUtils.RequiresNotNull(exceptions, "exceptions" );

            foreach (var exception in exceptions)
            {
                if (exception != null)
                {
                    continue;
                }
                throw new InvalidOperationException(Resource1.ExceptionUtilities_SingleOrAggregate_SingleExceptionNull);
            }
        }

        /// <summary>
        /// Produces one block per exception in the InnerException chain, outermost first. Each
        /// block holds the level number, the type in brackets and the message, plus the source and
        /// target site as the flags select. Every line of the block is indented by two spaces per
        /// level. With only levels on, an outer "A" wrapping "B" gives "0: A" and then "  1: B",
        /// each followed by a newline.
        /// </summary>
        [NotNull]
        public static string GetDescendLines([CanBeNull] Exception exception, bool includeLevels, bool includeTypes, bool includeSources, bool includeTargetSites)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            var sb = new StringBuilder();
            var level = 0;
            while (exception != null)
            {
                // Prepare string with a minimum indent
                var sb0 = new StringBuilder();
                if (includeLevels)
                {
                    sb0.Append(level + ": ");
                }
                if (includeTypes)
                {
                    sb0.Append("[" + exception.GetType() + "] " + StringUtilities.ToNonNull(exception.Message));
                }
                else
                {
                    sb0.Append(exception.Message);
                }
                if (includeSources)
                {
                    sb0.Append(", source=" + StringUtilities.ToNonNull(exception.Source));
                }
                if (includeTargetSites)
                {
                    sb0.Append(", target=" + exception.TargetSite);
                }

                // Now, indent the string
                var strings = sb0.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (var t in strings)
                {
                    for (var i = 0; i < level; i++)
                    {
                        sb.Append("  ");
                    }
                    sb.Append(t);
                    sb.Append(Environment.NewLine);
                }

                exception = exception.InnerException;
                level++;
            }

            return sb.ToString();
        }

        /// <remarks>
        /// An approximation for comparing two exceptions for equality.
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static bool MembersEqual([CanBeNull] Exception exceptionA, [CanBeNull] Exception exceptionB)
        {
            if (ReferenceEquals(exceptionA, exceptionB))
            {
                return true;
            }

            if (exceptionA == null || exceptionB == null)
            {
                return false;
            }

            bool messageEqual = (exceptionA.Message == exceptionB.Message);
            bool stackTraceEqual = (exceptionA.StackTrace == exceptionB.StackTrace);

            var result =
                HelpLinksEqual(exceptionA.HelpLink, exceptionB.HelpLink) &&
                MembersEqual(exceptionA.InnerException, exceptionB.InnerException) &&
                messageEqual &&
                (exceptionA.Source == exceptionB.Source) &&
                stackTraceEqual &&
                (exceptionA.TargetSite == exceptionB.TargetSite);

            return ObjectUtilities.IsTrue(result);
        }

        /// <summary>
        /// An exception that already is a NormalizedException is returned as the same instance. If
        /// building the wrapper throws, the result is instead a NormalizedException with a fixed
        /// text, with the construction error as its inner exception; the original exception is not
        /// passed to it.
        /// </summary>
        [NotNull]
        public static NormalizedException Normalize([NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(exception, "exception");
            ContractUtils.EnsuresNotNullResult<NormalizedException>();

            if (exception is NormalizedException)
            {
                // Already normalized
                return (NormalizedException) exception;
            }

            NormalizedException normalizedException;
            try
            {
                normalizedException = new NormalizedException(exception);
            }
            catch (Exception ex)
            {
                normalizedException = new NormalizedException("(error getting the exception information)", ex);
            }

            return normalizedException;
        }

        /// <summary>
        /// Materializes the sequence once. No elements gives null, and a single element is returned
        /// as it is, even a null one. Two or more elements go into an AggregateException through
        /// AggregateExceptionUtilities.Create.
        /// </summary>
        [CanBeNull]
        public static Exception SingleOrAggregate([NotNull] IEnumerable<Exception> exceptions)
        {
            ContractUtils.RequiresNotNull(exceptions, "exceptions");

            var exceptionList = exceptions.ToList();

            switch (exceptionList.Count)
            {
                case 0:
                    return null;
                case 1:
                    return exceptionList[0];
                default:
                    return AggregateExceptionUtilities.Create(exceptionList);
            }
        }

        /// <summary>
        /// Compares with the string == operator, which is ordinal and case-sensitive; two null
        /// links count as equal.
        /// </summary>
        [ContractVerification(false)]
        private static bool HelpLinksEqual([CanBeNull] string helpLink1, [CanBeNull] string helpLink2)
        {
            return ObjectUtilities.IsTrue(helpLink1 == helpLink2);
        }
    }
}

namespace BriviNex.BaseLib.Utilities
{
    [ComVisible(false)]
    public static class StringUtilities
    {
        /// <summary>
        /// Inserts the format text into a "{0:...}" composite format item, so it must follow
        /// format-item syntax. With "X4" and 255 the result is "00FF". A null or empty format gives
        /// the argument's default text under the provider.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string FormatObject([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(formatProvider, "{0:" + format + "}", argument);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "BriviNex.BaseLib.Utilities.StringUtilities.FormatObject(System.String,System.Object)")]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string FormatObject([CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return FormatObject(String.Empty, argument);
        }

        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string FormatObject([CanBeNull] string format, [CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, "{0:" + format + "}", argument);
        }

        /// <summary>
        /// The body is identical to the provider overload of FormatObject; the argument is
        /// formatted as it is, without ObjectFormatter.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string FormatValue([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(formatProvider, "{0:" + format + "}", argument);
        }

        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "BriviNex.BaseLib.Utilities.StringUtilities.FormatValue(System.String,System.Object)")]
        public static string FormatValue([CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return FormatValue(String.Empty, argument);
        }

        /// <summary>
        /// This overload, and the single-argument overload that calls it, passes the argument
        /// through ObjectFormatter under the current culture, so the output depends on how that
        /// formatter handles the format text.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static string FormatValue([CanBeNull] string format, [CanBeNull] object argument)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, "{0:" + format + "}", new ObjectFormatter(argument));
        }

        /// <summary>
        /// True only for the empty string "". Null gives false, as does any string with characters,
        /// including one made only of whitespace.
        /// </summary>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsNonNullAndEmpty([CanBeNull] string input)
        {
            if (input == null)
            {
                return false;
            }

            return String.IsNullOrEmpty(input);
        }

        /// <summary>
        /// Turns null into ""; any other string is returned as it is.
        /// </summary>
        [NotNull]
        public static string ToNonNull([CanBeNull] string input)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return input ?? String.Empty;
        }
    }
}

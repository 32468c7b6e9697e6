using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
    internal static class UABrowsePathParserUtilities
    {
        /// <summary>
        /// Creates a parsing error instance based on provided parameters.
        /// </summary>
        /// <param name="code">
        /// The error code.
        /// </param>
        /// <returns>
        /// The newly created instance of a class that implements <see cref="IStringParsingError"/>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// <alert class="seealso">
        /// <see cref="CreateError(UABrowsePathFormatErrorCode,Exception)"/>.
        /// </alert>
        /// </para>
        /// </remarks>
        [NotNull]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code)
        {
            return CreateError(code, null);
        }

        /// <summary>
        /// Creates a parsing error instance based on provided parameters, with specified inner exception.
        /// </summary>
        /// <param name="code">
        /// The error code.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, or <b>null</b> if no inner exception is specified.
        /// </param>
        /// <returns>
        /// The newly created instance of a class that implements <see cref="IStringParsingError"/>.
        /// </returns>
        [NotNull]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
        {
            string message;
            switch (code)
            {
                case UABrowsePathFormatErrorCode.RelativeWithNoBase:
                    message = "The OPC-UA path string is relative, but no base path was given.";
                    break;
                case UABrowsePathFormatErrorCode.NotRelative:
                    message = "The OPC-UA path string is not relative.";
                    break;
                case UABrowsePathFormatErrorCode.UnknownReferenceNamespaceIndex:
                    message = "The reference namespace index in the browse path is unknown.";
                    break;
                case UABrowsePathFormatErrorCode.UnknownReferenceTypeName:
                    message = "The reference type name in the browse path is unknown.";
                    break;
                case UABrowsePathFormatErrorCode.NoDefaultNamespace:
                    message = "The browse name is not qualified, and there is no default namespace.";
                    break;
                case UABrowsePathFormatErrorCode.EmptyRelativePath:
                    message = "The relative path is empty (contains no elements).";
                    break;
                case UABrowsePathFormatErrorCode.InvalidReferenceTypeCharacter:
                    message = "The character prefixing the reference type is invalid. It should be either '/', '.', or '<'.";
                    break;
                case UABrowsePathFormatErrorCode.ReferenceOrModifierExpected:
                    message = "A reference or a modifier was expected.";
                    break;
                case UABrowsePathFormatErrorCode.StandardOrExtendedReferenceExpected:
                    message = "A standard or extended reference was expected.";
                    break;
                case UABrowsePathFormatErrorCode.StandardOrExtendedTargetExpected:
                    message = "A standard or extended target was expected.";
                    break;
                case UABrowsePathFormatErrorCode.ReferenceTypeEndCharacterExpected:
                    message = "A character ending the reference type ('>') was expected.";
                    break;
                case UABrowsePathFormatErrorCode.ArgumentEndCharacterExpected:
                    message = "A character ending an argument (']') was expected.";
                    break;
                case UABrowsePathFormatErrorCode.BrowseNameExpected:
                    message = "A browse name was expected.";
                    break;
                case UABrowsePathFormatErrorCode.InvalidNamespaceIndex:
                    message = "The namespace index in the browse name is invalid.";
                    break;
                case UABrowsePathFormatErrorCode.NamespaceDelimiterExpected:
                    message = "A namespace delimiter was expected.";
                    break;
                case UABrowsePathFormatErrorCode.NameExpected:
                    message = "A name was expected.";
                    break;
                case UABrowsePathFormatErrorCode.IncompleteCharacterEscape:
                    message = "An incomplete character escape was encountered.";
                    break;
                case UABrowsePathFormatErrorCode.NameUnexpectedCharacter:
                    message = "Unexpected character in browse path/name.";
                    break;
                case UABrowsePathFormatErrorCode.NamespaceIndexFormat:
                    message = "The format of namespace index is invalid.";
                    break;
                case UABrowsePathFormatErrorCode.NamespaceIndexOverflow:
                    message = "Namespace index overflow.";
                    break;
                case UABrowsePathFormatErrorCode.NoReferenceTypeName:
                    message = "Reference type name is null in browse path.";
                    break;
                case UABrowsePathFormatErrorCode.ReferenceTypeNameFraming:
                    message = "Missing '>' for reference type name in browse path.";
                    break;
                default:
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture, "Invalid OPC-UA browse path format error code ({0}).", (int)code),
                        nameof(code)).SetErrorId("BriviNex.{AB23C7C7}");
            }
            return new StringParsingError(code, message, innerException);
        }

        /// <summary>
        /// Gets the null, or a parsing error instance indicating failure, and reference type NodeId.
        /// </summary>
        /// <param name="namespaceIndex">
        /// Namespace index, presumed (expected), or -1.
        /// </param>
        /// <param name="name">
        /// Reference type name.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Default namespace URI string.
        /// </param>
        /// <param name="referenceTypeId">
        /// Reference type NodeId, or an undefined value if parsing error occurred.
        /// </param>
        /// <returns>
        /// The null, or a parsing error instance indicating failure.
        /// </returns>
        [CanBeNull]
        public static IStringParsingError GetReferenceTypeId(
            int namespaceIndex,
            [NotNull] string name,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString,
            [CanBeNull] out UANodeId referenceTypeId)
        {
            referenceTypeId = null;
            if (namespaceIndex != -1 && namespaceIndex != 0)
                return CreateError(UABrowsePathFormatErrorCode.UnknownReferenceNamespaceIndex);
            if (defaultNamespaceUriString == null)
                return CreateError(UABrowsePathFormatErrorCode.NoDefaultNamespace);

            bool found = false;
            if (defaultNamespaceUriString == "http://opcfoundation.org/UA/")
                found = UAUtilities.FindStandardNodeId(name, out referenceTypeId);
            if (!found)
                return CreateError(UABrowsePathFormatErrorCode.UnknownReferenceTypeName);
            return null;
        }

        /// <summary>
        /// Gets the null, or a parsing error instance indicating failure, and target name.
        /// </summary>
        /// <param name="namespaceIndex">
        /// Namespace index, untrusted (not guaranteed to be valid), or -1.
        /// </param>
        /// <param name="name">
        /// Target name.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Default namespace URI string.
        /// </param>
        /// <param name="targetName">
        /// Target name, or an undefined value if parsing error occurred.
        /// </param>
        /// <returns>
        /// The null, or a parsing error instance indicating failure.
        /// </returns>
        [CanBeNull]
        public static IStringParsingError GetTargetName(
            int namespaceIndex,
            [NotNull] string name,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString,
            [CanBeNull] out UAQualifiedName targetName)
        {
            targetName = null;
            if (namespaceIndex == -1 && defaultNamespaceUriString == null)
                return CreateError(UABrowsePathFormatErrorCode.NoDefaultNamespace);

            string namespaceUriString = (namespaceIndex == -1) ? defaultNamespaceUriString : string.Empty;
            targetName = new UAQualifiedName((namespaceIndex == -1) ? 0 : namespaceIndex, namespaceUriString, name);
            return null;
        }
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{
    /// <summary>
    /// The BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes namespace contains COM objects related to <b>BriviNex.EasyOpc.UA.Navigation</b>.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Implementation
{
    /// <summary>
    /// The BriviNex.EasyOpc.UA.Navigation.Implementation namespace contains internal implementation details of
    /// <b><a href="T_BriviNex_EasyOpc_UA_Navigation">BriviNex.EasyOpc.UA.Navigation</a></b> namespace.
    /// The classes here are not designed to be instantiated or referenced by an application directly;
    /// instead, their instances are typically obtained via other classes.
    /// </summary>
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    }

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("BriviNex.EasyOpc.UA.Navigation.Implementation.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} is not a UABrowsePath..
        /// </summary>
        internal static string UABrowsePathConverter_ConvertTo_NotAUABrowsePath
        {
            get { return ResourceManager.GetString("UABrowsePathConverter_ConvertTo_NotAUABrowsePath", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} is not a UABrowsePathElement..
        /// </summary>
        internal static string UABrowsePathElementConverter_ConvertTo_NotAUABrowsePathElement
        {
            get { return ResourceManager.GetString("UABrowsePathElementConverter_ConvertTo_NotAUABrowsePathElement", resourceCulture); }
        }
    }

    /// <summary>
    /// Provides a type converter to convert <see cref="UABrowsePath"/> objects to and from various other representations.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UABrowsePathConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether the object can be converted.
        /// </summary>
        /// <param name="context">An object that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo" /> to use as the current culture.</param>
        /// <param name="value">The <see cref="object" /> to convert.</param>
        /// <returns>An <see cref="object" /> that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text && text == "")
                return new UABrowsePath();
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo" />. If <b>null</b> is passed, the current culture is assumed. </param>
        /// <param name="value">The <see cref="object" /> to convert.</param>
        /// <param name="destinationType">The <see cref="Type" /> to convert the <i>value</i> parameter to.</param>
        /// <returns>An <see cref="object" /> that represents the converted value.</returns>
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var browsePath = value as UABrowsePath;
            if (value != null && browsePath is null)
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.UABrowsePathConverter_ConvertTo_NotAUABrowsePath, value.GetType()),
                    nameof(value)).SetErrorId("BriviNex.{F396B11E}");

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                    return string.Empty;

                if (browsePath.StartingNodeDescriptor != null)
                {
                    if (browsePath.Length != 0)
                        return new InstanceDescriptor(
                            typeof(UABrowsePath).GetConstructor(new[] { typeof(UANodeDescriptor), typeof(IEnumerable<UABrowsePathElement>) }),
                            new object[] { browsePath.StartingNodeDescriptor, browsePath.Elements.ToArray() });
                    return new InstanceDescriptor(
                        typeof(UABrowsePath).GetConstructor(new[] { typeof(UANodeDescriptor) }),
                        new object[] { browsePath.StartingNodeDescriptor });
                }

                if (browsePath.Length != 0)
                    return new InstanceDescriptor(
                        typeof(UABrowsePath).GetConstructor(new[] { typeof(IEnumerable<UABrowsePathElement>) }),
                        new object[] { browsePath.Elements.ToArray() });
                return new InstanceDescriptor(typeof(UABrowsePath).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Provides a type converter to convert <see cref="UABrowsePathElement"/> objects to and from various other representations.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UABrowsePathElementConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether the object can be converted.
        /// </summary>
        /// <param name="context">An object that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo" /> to use as the current culture.</param>
        /// <param name="value">The <see cref="object" /> to convert.</param>
        /// <returns>An <see cref="object" /> that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text && text == "/")
                return new UABrowsePathElement();
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo" />. If <b>null</b> is passed, the current culture is assumed. </param>
        /// <param name="value">The <see cref="object" /> to convert.</param>
        /// <param name="destinationType">The <see cref="Type" /> to convert the <i>value</i> parameter to.</param>
        /// <returns>An <see cref="object" /> that represents the converted value.</returns>
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var browsePathElement = value as UABrowsePathElement;
            if (value != null && browsePathElement is null)
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.UABrowsePathElementConverter_ConvertTo_NotAUABrowsePathElement, value.GetType()),
                    nameof(value)).SetErrorId("BriviNex.{4A43F9A0}");

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                    return string.Empty;

                if (!browsePathElement.ReferenceTypeImplied)
                    return new InstanceDescriptor(
                        typeof(UABrowsePathElement).GetConstructor(new[] { typeof(UABrowsePathElementType), typeof(UAQualifiedName), typeof(UANodeId), typeof(bool) }),
                        new object[] { browsePathElement.ElementType, browsePathElement.TargetName, browsePathElement.ReferenceTypeId, browsePathElement.IncludeSubtypes });

                if (!browsePathElement.IsNull)
                    return new InstanceDescriptor(
                        typeof(UABrowsePathElement).GetConstructor(new[] { typeof(UABrowsePathElementType), typeof(UAQualifiedName) }),
                        new object[] { browsePathElement.ElementType, browsePathElement.TargetName });

                return new InstanceDescriptor(typeof(UABrowsePathElement).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Extensions
{
    [ComVisible(false)]
    public static class IUABrowsePathElementExtension
    {
        /// <summary>
        /// Formats the browse path element into a string.
        /// </summary>
        /// <param name="browsePathElement">
        /// The browse path element to format.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The default namespace URI string.
        /// Specify <b>null</b> if there is no default namespace.
        /// </param>
        /// <returns>
        /// String representation of the browse path element.
        /// </returns>
        [NotNull]
        [Description("Formats the browse path element into a string.")]
        public static string Format(
            [NotNull] this IUABrowsePathElement browsePathElement,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            Always.RequiresNotNull(browsePathElement, nameof(browsePathElement));

            string prefix = "";
            switch (browsePathElement.ElementType)
            {
                case UABrowsePathElementType.AnyHierarchical:
                    prefix = "/";
                    break;
                case UABrowsePathElementType.AnyComponent:
                    prefix = ".";
                    break;
                case UABrowsePathElementType.ForwardReference:
                case UABrowsePathElementType.InverseReference:
                    string reference = MakeReference(browsePathElement.IncludeSubtypes, browsePathElement.ReferenceIsInverse,
                        browsePathElement.ReferenceTypeId, "http://opcfoundation.org/UA/");
                    prefix = string.Format(CultureInfo.InvariantCulture, "<{0}>", reference);
                    break;
            }

            string targetName = UAQualifiedNameCollection.FormatElement(browsePathElement.TargetName, defaultNamespaceUriString);
            return prefix + targetName;
        }

        [NotNull]
        private static string MakeReference(
            bool includeSubtypes,
            bool isInverse,
            [NotNull] UANodeId typeId,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            var stringBuilder = new StringBuilder();
            if (!includeSubtypes)
                stringBuilder.Append('#');
            if (isInverse)
                stringBuilder.Append('!');
            stringBuilder.Append(UABrowsePathElement.EscapeReservedCharacters(MakeReferenceType(typeId, defaultNamespaceUriString)));
            return stringBuilder.ToString();
        }

        [NotNull]
        private static string MakeReferenceType(
            [NotNull] UANodeId typeId,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            string namespaceUriString = typeId.NamespaceUriString;
            if (namespaceUriString == defaultNamespaceUriString &&
                namespaceUriString == "http://opcfoundation.org/UA/" &&
                UAUtilities.FindStandardName(typeId, out string standardName))
                return standardName;

            return string.Format(CultureInfo.InvariantCulture, "[{0}]",
                CharacterEscaped.Ampersand.ReplaceByEscapeSequence(']', typeId.ExpandedText));
        }
    }

    /// <summary>
    /// The BriviNex.EasyOpc.UA.Navigation.Extensions namespace contains components that provide extension methods.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    [ComVisible(false)]
    public static class UABrowsePathElementCollectionExtension
    {
        /// <summary>
        /// Formats the browse path element collection into a string.
        /// </summary>
        /// <param name="browsePathElementCollection">
        /// The browse path element collection to format.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The default namespace URI string.
        /// Specify <b>null</b> if there is no default namespace.
        /// </param>
        /// <returns>
        /// String representation of the browse path element.
        /// </returns>
        [NotNull]
        public static string Format(
            [ItemNotNull, NotNull] this UABrowsePathElementCollection browsePathElementCollection,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            Always.RequiresAllNotNull(browsePathElementCollection, nameof(browsePathElementCollection));

            var stringBuilder = new StringBuilder();
            foreach (UABrowsePathElement browsePathElement in browsePathElementCollection)
                stringBuilder.AppendWithCheck(IUABrowsePathElementExtension.Format(browsePathElement, defaultNamespaceUriString));
            return stringBuilder.ToStringWithCheck();
        }
    }

    [ComVisible(false)]
    public static class UABrowsePathElementTypeExtension
    {
        /// <summary>
        /// Indicates whether the element type defines inverse reference.
        /// </summary>
        /// <param name="elementType">
        /// The element type to check.
        /// </param>
        /// <returns>
        /// <b>true</b> if the element type defines inverse reference, otherwise <b>false</b>.
        /// </returns>
        [MustUseReturnValue, Pure]
        public static bool ReferenceIsInverse(this UABrowsePathElementType elementType)
        {
            return elementType == UABrowsePathElementType.InverseReference;
        }

        /// <summary>
        /// Indicates whether the element type implies reference type.
        /// </summary>
        /// <param name="elementType">
        /// The element type to check.
        /// </param>
        /// <returns>
        /// <b>true</b> if the element type implies reference type, otherwise <b>false</b>.
        /// </returns>
        [MustUseReturnValue, Pure]
        public static bool ReferenceTypeImplied(this UABrowsePathElementType elementType)
        {
            return elementType == default(UABrowsePathElementType) || elementType == UABrowsePathElementType.AnyComponent;
        }
    }

    [ComVisible(false)]
    public static class UABrowsePathExtension
    {
        /// <summary>
        /// Formats the browse path into a string.
        /// </summary>
        /// <param name="browsePath">
        /// The browse path to format.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The default namespace URI string.
        /// Specify <b>null</b> if there is no default namespace.
        /// </param>
        /// <returns>
        /// String representation of the browse path.
        /// </returns>
        [NotNull]
        public static string Format(
            [NotNull] this UABrowsePath browsePath,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            Always.RequiresNotNull(browsePath, nameof(browsePath));
            if (browsePath.IsNull)
                return "";
            return MakePathString(browsePath, defaultNamespaceUriString);
        }

        [NotNull]
        private static string MakePathString(
            [NotNull] this UABrowsePath browsePath,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            string startingNodeString = string.Format(CultureInfo.InvariantCulture, "[{0}]",
                CharacterEscaped.Ampersand.ReplaceByEscapeSequence(']', browsePath.StartingNodeId.ToString()));
            string elementsString = UABrowsePathElementCollectionExtension.Format(browsePath.Elements, defaultNamespaceUriString);
            return startingNodeString + elementsString;
        }
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    /// <summary>
    /// The BriviNex.EasyOpc.UA.Navigation.ComTypes namespace contains COM objects related to <b>BriviNex.EasyOpc.UA.Navigation</b>.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// The BriviNex.EasyOpc.UA.LiveMapping namespace contains types and members that provide the functionality of the
    /// live mapping of .NET objects to UA nodes.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Represents a live-mapped data attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UADataAttribute : Attribute
    {
        /// <summary>
        /// Default attribute ID, as used in the constructor.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        /// <summary>
        /// Default kind, as used in the constructor.
        /// </summary>
        public const UADataMappingKind DefaultKind = UADataMappingKind.Value;

        /// <summary>
        /// Default operations, as used in the constructor.
        /// </summary>
        public const UADataMappingOperations DefaultOperations = UADataMappingOperations.All;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _valueTypeProvidedBy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private UAIndexRangeList _indexRangeList;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Type _valueType = DefaultValueType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADataAttribute()
        {
            AttributeId = DefaultAttributeId;
            ValueType = DefaultValueType;
            ValueTypeProvidedBy = null;
            _indexRangeList = UAIndexRangeList.Empty;
            Kind = DefaultKind;
            Operations = DefaultOperations;
        }

        /// <summary>
        /// Default value type, as used in the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static Type DefaultValueType => typeof(object);

        /// <summary>
        /// Attribute ID (aspect of the node that is being mapped).
        /// </summary>
        public UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// Type of the node's value.
        /// </summary>
        [CanBeNull]
        public Type ValueType
        {
            get { return _valueType; }
            set
            {
                _valueType = value;
                if (value != null)
                    _valueTypeProvidedBy = null;
            }
        }

        /// <summary>
        /// Name of the member that provides the value type.
        /// </summary>
        [CanBeNull]
        public string ValueTypeProvidedBy
        {
            get { return _valueTypeProvidedBy; }
            set
            {
                _valueTypeProvidedBy = value;
                if (value != null)
                    _valueType = null;
            }
        }

        /// <summary>
        /// Index ranges to map.
        /// </summary>
        [ItemNotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public UAIndexRangeList IndexRangeList
        {
            get { return _indexRangeList; }
            set { _indexRangeList = Always.PassThroughAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Kind of mapping (value, array index, etc.).
        /// </summary>
        public UADataMappingKind Kind { get; set; }

        /// <summary>
        /// Set of operations to perform.
        /// </summary>
        public UADataMappingOperations Operations { get; set; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// Represents data change filter parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UADataChangeFilterAttribute : Attribute
    {
        /// <summary>
        /// Default deadband type.
        /// </summary>
        public const UADeadbandType DefaultDeadbandType = UADeadbandType.None;

        /// <summary>
        /// Default deadband value.
        /// </summary>
        public const double DefaultDeadbandValue = 0d;

        /// <summary>
        /// Default enabled flag.
        /// </summary>
        public const bool DefaultEnabled = true;

        /// <summary>
        /// Default value for <i>Trigger</i> property.
        /// </summary>
        public const UADataChangeTrigger DefaultTrigger = UADataChangeTrigger.StatusValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADataChangeFilterAttribute()
        {
            DeadbandType = DefaultDeadbandType;
            DeadbandValue = DefaultDeadbandValue;
            Enabled = DefaultEnabled;
            Trigger = DefaultTrigger;
        }

        public UADeadbandType DeadbandType { get; set; }

        public double DeadbandValue { get; set; }

        public bool Enabled { get; set; }

        public UADataChangeTrigger Trigger { get; set; }
    }

    /// <summary>
    /// Represents a UA endpoint.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEndpointAttribute : Attribute
    {
        /// <summary>
        /// Default endpoint URL string, as used in the constructor.
        /// </summary>
        public const string DefaultUrlString = "opc.tcp:";

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAEndpointAttribute()
        {
            UrlString = DefaultUrlString;
        }

        [CanBeNull]
        public string UrlString { get; set; }
    }

    /// <summary>
    /// Represents a live-mapped UA member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAMemberAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAMemberAttribute()
        {
        }
    }

    /// <summary>
    /// Represents item monitoring parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAMonitoringAttribute : Attribute
    {
        /// <summary>
        /// Default queue size, as used in the constructor.
        /// </summary>
        public const int DefaultQueueSize = 0;

        /// <summary>
        /// Default value for <i>SamplingInterval</i> property, as used in the constructor.
        /// </summary>
        public const int DefaultSamplingInterval = 1000;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAMonitoringAttribute()
        {
            QueueSize = DefaultQueueSize;
            SamplingInterval = DefaultSamplingInterval;
        }

        public int QueueSize { get; set; }

        [UnitOfMeasure("ms")]
        public int SamplingInterval { get; set; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// Represents a UA namespace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [ComVisible(false)]
    public sealed class UANamespaceAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UANamespaceAttribute([CanBeNull] string uriString)
        {
            UriString = uriString;
        }

        /// <summary>
        /// Absolute URI of the namespace.
        /// </summary>
        [CanBeNull]
        [Description("Namespace URI, used when no namespace is specified in browse path elements or node Ids.")]
        [DisplayName("URI")]
        [PropertyBehavior(false)]
        public Uri Uri
        {
            get
            {
                if (UriString != null)
                    return UriUtilities.SafeCreate(UriString);
                return null;
            }
        }

        /// <summary>
        /// String representation of the <see cref="Uri"/> of the namespace.
        /// </summary>
        [CanBeNull]
        public string UriString { get; }
    }
}

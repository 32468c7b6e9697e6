using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using Ex = BriviNex.EasyOpc.UA.AddressSpace.Parsing.UAQualifiedNameParser;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    #region COM-registered Interface(s)

    /// <summary>
    ///   _UAQualifiedNameParser interface is the COM-visible interface for the UAQualifiedNameParser object.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(_UAQualifiedNameParserContract))]
    [Description("A parser for OPC-UA qualified names.")]
    [Guid("17B3E4AF-76E9-440D-8B76-117E574F0574")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceKind(ComInterfaceKind.Incoming)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Info))]
    [CLSCompliant(false)]
    public interface _UAQualifiedNameParser
    {
        /// <summary>
        /// A string describing the current instance.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///   A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        // Gets the Type of the current instance.
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        Type GetType();

        // The default namespace to be used in scoping when no namespace is specified in the input.
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [CanBeNull]
        string DefaultNamespaceUriString
        {
            // Same pattern as the node ID parser: the description lives on the getter, and the
            // property accepts null through the setter. Input text with no namespace is scoped by
            // this value at the time Parse or TryParse runs.
            [Description(
                "The default namespace to be used if no namespace is specified in the input string."
                )]
            get;
            // Because this setter changes how later input is resolved, callers that share one
            // parser instance see each other's setting. Clone gives a separate instance when
            // independent defaults are needed.
            set;
        }

        /// <summary>
        /// Parses a string containing a qualified name, and returns a corresponding qualified name object.
        /// </summary>
        /// <returns>A qualified name object.</returns>
        [Description(
            "Parses a string containing a qualified name, and returns a corresponding qualified name object."
            )]
        [NotNull]
        UAQualifiedName Parse([CanBeNull] string expandedText);

        /// <summary>
        /// Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.
        /// </summary>
        /// <returns>An object that indicates whether the conversion succeeded.</returns>
        [Description(
            "Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded."
            )]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        _StringParsingError TryParse([CanBeNull] string s, [CanBeNull] out object qualifiedName);
    }

    #endregion
}

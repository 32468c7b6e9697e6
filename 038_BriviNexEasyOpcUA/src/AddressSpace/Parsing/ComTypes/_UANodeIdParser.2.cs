using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using Ex = BriviNex.EasyOpc.UA.AddressSpace.Parsing.UANodeIdParser;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    #region COM-registered Interface(s)

    /// <summary>
    ///   _UANodeIdParser interface is the COM-visible interface for the UANodeIdParser object.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(_UANodeIdParserContract))]
    [Description("A parser for OPC-UA node IDs.")]
    [Guid("4A66442A-68A8-4FCD-BB63-F4DA1BC8CE2A")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceKind(ComInterfaceKind.Incoming)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Info))]
    [CLSCompliant(false)]
    public interface _UANodeIdParser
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
            // Both accessors are declared so COM and scripting clients can set the namespace as
            // well as read it; a null value is allowed by the annotation. The Description
            // attribute sits on the getter only, so the type library text for this property comes
            // from the getter. The parsers below resolve input that carries no namespace against
            // whatever value this holds when they are called.
            [Description(
                "The default namespace to be used if no namespace is specified in the input string."
                )]
            get;
            // Changing this value affects later calls to Parse and TryParse on this instance. A
            // copy made by Clone is a separate object, so a setter call on one should not be
            // assumed to reach the other.
            set;
        }

        /// <summary>
        /// Parses a string containing an OPC-UA node Id (its expanded text), and returns a corresponding node Id object.
        /// </summary>
        /// <returns>A node Id object.</returns>
        [Description(
            "Parses a string containing an OPC-UA node Id (its expanded text), and returns a corresponding node Id object."
            )]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        UANodeId Parse([CanBeNull] string s);

        /// <summary>
        /// Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.
        /// </summary>
        /// <returns>An object that indicates whether the conversion succeeded.</returns>
        [Description(
            "Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded."
            )]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        StringParsingError TryParse([CanBeNull] string s, [CanBeNull] out object nodeId);
    }

    #endregion
}

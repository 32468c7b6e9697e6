using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Parsing.ComTypes
{
    /// <summary>
    /// A parser for OPC-UA index range lists.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [ContractClass(typeof(_UAIndexRangeListParserContract))]
    [Description("A parser for OPC-UA index range lists.")]
    [Guid("2D049F8D-01D9-4D55-8311-1F9E4F5389CA")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _UAIndexRangeListParser
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Parses a string containing a index range list, and returns a corresponding 
        /// index range list object.
        /// </summary>
        [NotNull]
        [Description("Parses a string containing a index range list, and returns a corresponding index range list object.")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        UAIndexRangeList Parse([CanBeNull] string formattedText);

        /// <summary>
        /// Converts the string representation of a index range list to equivalent index range list object.
        /// A return value indicates whether the conversion succeeded.
        /// </summary>
        [Description("Converts the string representation of a index range list to equivalent index range list object. A return value indicates whether the conversion succeeded.")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        [CanBeNull]
        BaseLib.ComTypes._StringParsingError TryParse([CanBeNull] string s, [CanBeNull] out object indexRangeList);
    }
}

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Parsing
{
    /// <summary>
    /// A parser for OPC-UA index range lists.
    /// </summary>
    [ContractClass(typeof(IUAIndexRangeListParserContract))]
    [ComVisible(false)]
    public interface IUAIndexRangeListParser
    {
        /// <summary>
        /// Converts the string representation of an index range list to equivalent index range list object. 
        /// A return value indicates whether the conversion succeeded.
        /// </summary>
        [Description("Converts the string representation of an index range list to equivalent index range list object. A return value indicates whether the conversion succeeded.")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        [CanBeNull]
        IStringParsingError TryParse([NotNull] string input, [CanBeNull] out UAIndexRangeList resultList);
    }
}

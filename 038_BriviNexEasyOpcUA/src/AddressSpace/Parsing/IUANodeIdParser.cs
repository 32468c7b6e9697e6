using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
	/// <summary>
	/// Interface of an object that parses a string to a node Id.
	/// </summary>
	[ComVisible(false)]
	[ContractClass(typeof(IUANodeIdParserContract))]

	public interface IUANodeIdParser
	{
		/// <summary>
		/// Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.
		/// </summary>
		/// <param name="s">The string to convert.</param>
		/// <param name="nodeId">
		/// When this method returns, contains the OPC-UA node Id object if the conversion succeeded, or null if the conversion failed.
		/// The conversion fails if the s parameter is null or is not a valid string representation of a node Id.
		/// This parameter is passed uninitialized.
		/// </param>
		/// <returns>Null if the conversion was successful; otherwise a parsing error specifies the reason why the conversion failed.</returns>
		[Description("Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[CanBeNull]
		IStringParsingError TryParse([NotNull] string s, [CanBeNull] out UANodeId nodeId);
	}
}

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
	/// Interface of an object that parses a string to a qualified name.
	/// </summary>
	[ComVisible(false)]
	[ContractClass(typeof(IUAQualifiedNameParserContract))]

	public interface IUAQualifiedNameParser
	{
		/// <summary>
		/// Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.
		/// </summary>
		/// <param name="s">The string to convert.</param>
		/// <param name="qualifiedName">
		/// When this method returns, contains the OPC-UA qualified name object if the conversion succeeded,
		/// or null if the conversion failed.
		/// The conversion fails if the s parameter is null or is not a valid string representation of a qualified name.
		/// This parameter is passed uninitialized.
		/// </param>
		/// <returns>Null if the conversion was successful; otherwise a parsing error specifies the reason why the conversion failed.</returns>
		[Description("Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
		[CanBeNull]
		IStringParsingError TryParse([NotNull] string s, [CanBeNull] out UAQualifiedName qualifiedName);
	}
}

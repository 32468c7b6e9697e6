using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Parsing
{
	/// <summary>
	/// Specifies language constructs for an object that contains generic methods of lexical analyzer.
	/// </summary>
	/// <typeparam name="TToken">
	/// Type of a token.
	/// </typeparam>
	[ComVisible(false)]
	[ContractClass(typeof(IScannerContract<>))]
	public interface IScanner<out TToken>
	{
		/// <summary>
		/// Indicates that there are no more tokens in the input stream.
		/// </summary>
		bool AtEnd { get; }

		/// <summary>
		/// Returns current TToken.
		/// </summary>
		[CanBeNull]
		TToken Current { get; }

		/// <summary>
		/// Moves to next TToken.
		/// </summary>
		void Advance();
	}
}

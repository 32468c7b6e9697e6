using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing.Internal
{
	/// <summary>
	/// Represents a management of aliases.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
		"Version=5.81.0.43, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class AliasingManagement
	{
		// Construction
		[ThrowsNothing]
		private AliasingManagement()
		{
		}

		// Static properties
		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		[Public]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public static readonly AliasingManagement Instance = new AliasingManagement();

		// Public instance properties
		/// <summary>
		/// Gets the alias repository.
		/// </summary>
		[Public]
		[NotNull]
		[ThrowsNothing]
		public IAliasRepository AliasRepository => _aliasRepository;

		// Constant data
		[Private]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly IAliasRepository _aliasRepository = new MemoryAliasRepository();
	}
}

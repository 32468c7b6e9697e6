/*
 * Exposes one process-wide in-memory alias repository through a single shared instance.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing
{
	/// <summary>
	/// Manager for alias repositories.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class AliasingManagement
	{
		#region Instance Management

		/// <summary>
		/// Built before _aliasRepository, because static fields initialize in textual order; this
		/// holds only while the constructor reads no static state.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static readonly AliasingManagement Instance = new();

		/// <summary>
		/// Private, so outside code reaches this type only through Instance.
		/// </summary>
		[ThrowsNothing]
		private AliasingManagement()
		{
		}

		#endregion

		#region Public Nonstatic Properties

		/// <summary>
		/// Returns the shared static repository, not per-instance state.
		/// </summary>
		[NotNull]
		public IAliasRepository AliasRepository
		{
			[ThrowsNothing]
			get { return _aliasRepository; }
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// One MemoryAliasRepository shared by every caller for the life of the process.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly IAliasRepository _aliasRepository = new MemoryAliasRepository();

		#endregion  // Private Fields
	}
}

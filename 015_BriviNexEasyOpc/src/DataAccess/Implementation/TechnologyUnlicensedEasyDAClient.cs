/*
 * Represents one technology whose license check failed. Every operation fails through the failing
 * base, and each failure uses the licensing exception captured at construction, whatever the
 * server descriptor.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NetFramework;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	[InheritTesters(false)]
	internal sealed class TechnologyUnlicensedEasyDAClient : FailingEasyDAClient
	{
		/// <summary>
		/// Kept for its lifetime and handed out unchanged, so every failure shares this same
		/// exception instance.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Exception _innerException;

		public TechnologyUnlicensedEasyDAClient(OpcTechnologies supportedTechnologies, [NotNull] Exception innerException)
			:
			base(supportedTechnologies)
		{
			this._innerException = innerException;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override int HandleOffset
		{
			get { return 901000000; }
		}

		protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
		{
			// The descriptor is ignored, and the same stored instance is returned on every call.
			return this._innerException;
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Invariant.Require(this._innerException != null);
		}
	}
}

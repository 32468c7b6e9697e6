/*
 * Holds a host name, an optional client engine and host parameters for a host-level session. The
 * constructor stores the host and then fills HostParameters from the virtual CreateHostParameters
 * factory. The contract invariant requires both Host and HostParameters to stay non-null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics.Contracts;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.UA.Engine;

	internal class UAHostSessionBase
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAHostSessionBase([NotNull] string host)
		{
			ContractUtils.RequiresNotNull(host, "host");
			Host = host;
			// This virtual call runs before any derived constructor body, so an override of
			// CreateHostParameters cannot rely on values that a derived constructor assigns.
			HostParameters = CreateHostParameters();
		}

		[CanBeNull]
		public UAClientEngine ClientEngine { get; set; }

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public string Host { get; set; }

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UAHostParameters HostParameters { get; set; }

		/// <summary>
		/// Derived classes override this factory to supply the parameters, and the contract
		/// postcondition declares the result non-null.
		/// </summary>
		[NotNull]
		protected virtual UAHostParameters CreateHostParameters()
		{
			ContractUtils.EnsuresNotNullResult<UAHostParameters>();
			return null;
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.Host != null);
			Contract.Invariant(this.HostParameters != null);
		}
	}
}

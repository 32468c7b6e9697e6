/*
 * Host session that adds discovery parameters to the host name and host parameters kept by its
 * base class. Its contract invariant requires the discovery parameters to be non-null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics.Contracts;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.UA.Engine;

	internal class UAHostSession : UAHostSessionBase
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAHostSession([NotNull] string host) 
			: base(host)
		{
			ContractUtils.RequiresNotNull(host, "host");
		}

		/// <summary>
		/// Marked as rejecting null with ArgumentNullException, and no code in this class assigns
		/// it, so it must be set before the invariant is checked.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UADiscoveryParameters DiscoveryParameters { get; set; }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.DiscoveryParameters != null);
		}
	}
}

/*
 * Holds the EasyUAClient that a model provider based on the server-side namespace table uses to
 * reach OPC-UA servers. The constructor takes Client from the static DefaultClient getter, and the
 * private setter keeps it from being replaced from outside. Designer serialization writes Client
 * only when it differs in value from that same default.
 */
namespace BriviNex.EasyOpc.UA.Modelling
{
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;

	/// <summary>
	/// Model provider based on server-side namespace table.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[Designable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public sealed class UAServerModelProvider : IUAModelProvider
	{
		#region Instance implementation for design time

		/// <summary>
		/// Default (and initial) value for <see cref="Client"/> property.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private static EasyUAClient DefaultClient
		{
			get
			{
				// Declares the non-null result postcondition for Code Contracts before returning.
				ContractUtils.EnsuresNotNullResult<EasyUAClient>();
				return default;
			}
		}

		#endregion

		#region Public Properties

        // Configuration

        /// <summary>
        /// The client object used to access the OPC-UA servers.
        /// </summary>
        [Description("The client object used to access the OPC-UA servers.")]
        [NotNull]
        public EasyUAClient Client { get; private set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		public UAServerModelProvider()
		{
			// Uses the same getter that ShouldSerializeClient compares against, so a new provider
			// starts at the value the designer treats as the default.
			this.Client = DefaultClient;
		}

		#endregion

		#region Invariants

		/// <summary>
		/// With Code Contracts runtime checking, this invariant is checked on exit from public
		/// members.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.Client != null);
		}

		#endregion

		#region Instance implementation for design time

		/// <summary>
		/// Designers and serializers find this by name through the ShouldSerialize convention of
		/// System.ComponentModel.
		/// </summary>
		private bool ShouldSerializeClient()
		{
			// Compares with ValueEquals instead of by reference, so a client whose value matches a
			// newly fetched default is left out.
			return !this.Client.ValueEquals(DefaultClient);
		}

		#endregion
	}
}

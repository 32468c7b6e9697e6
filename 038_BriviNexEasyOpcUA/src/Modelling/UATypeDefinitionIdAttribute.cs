namespace BriviNex.EasyOpc.UA.Modelling
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Diagnostics.Contracts;

	/// <summary>
	/// Specifies the OPC-UA type definition identifier associated
	/// with .NET class describing OPC-UA node.
	/// </summary>
	[ComVisible(false)]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public sealed class UATypeDefinitionIdAttribute : Attribute
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		/// <param name="expandedText">The type definition identifier in an
		/// "expanded text" format.</param>
		public UATypeDefinitionIdAttribute([NotNull] string expandedText)
		{
			// Cannot use Code Contract's requires because this is a public boundary
			ContractUtils.RequiresNotNull(expandedText, "expandedText");
			ExpandedText = expandedText;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The type definition identifier in an "expanded text" format.
		/// </summary>
		[NotNull]
		public string ExpandedText { get; private set; }

		#endregion

		#region Invariants

		/// <summary>
		/// Invariants specifications.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// ExpandedText must be non-null after construction. The constructor rejects a null
			// argument through a runtime check, because Code Contracts requires checks are not
			// used at this public boundary.
			Contract.Invariant(this.ExpandedText != null);
		}

		#endregion
	}
}

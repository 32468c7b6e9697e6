/*
 * Attribute that pairs an option name with a value; a class or struct may carry it several times.
 * The one-argument constructor chains to the two-argument one with true. For example,
 * [TestOption("X")] ends with Name "X" and Value true. Value is typed object, but only the
 * constructor's bool is stored in it, boxed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Testing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[ComVisible(false)]
	public sealed class TestOptionAttribute : Attribute
	{
		#region Construction

		/// <exclude/>
		public TestOptionAttribute([NotNull] string name)
			: this(name, true)
		{
			// The chained constructor has already checked and stored name by the time this body
			// runs.
			ContractUtils.RequiresNotNull(name, nameof(name));
		}

		/// <exclude/>
		public TestOptionAttribute([NotNull] string name, bool value)
		{
			ContractUtils.RequiresNotNull(name, nameof(name));
			Name = name;
			// The bool is boxed into the object-typed property, so readers must unbox or cast it
			// back to bool.
			Value = value;
		}

		#endregion

		#region Properties

		/// <exclude/>
		[CanBeNull]
		public object Value { get; private set; }

		/// <exclude/>
		[NotNull]
		// ReSharper disable once UnusedAutoPropertyAccessor.Local
		public string Name { get; private set; }

		#endregion

		#region Protocol support

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(Name != null);
		}

		#endregion

		#endregion
	}
}

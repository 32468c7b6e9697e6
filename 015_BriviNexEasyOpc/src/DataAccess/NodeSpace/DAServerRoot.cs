using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
	/// <summary>
	/// Root branch of OPC node tree - on the server side.
	/// </summary>

	[Serializable]
	[ComVisible(false)]
	[Designable]
	[DisplayName("OPC-DA Server Root")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class DAServerRoot : DAServerBranch, IValueEquatable
	{
		#region Construction

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerRoot"/> class. Default constructor.
		/// </summary>
		public DAServerRoot()
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerRoot"/> class. Copy constructor.
		/// </summary>
		/// <param name="serverRoot">Root object to be copied.</param>
		public DAServerRoot([NotNull] DAServerRoot serverRoot) : base(Always.PassThroughNonNull(serverRoot, "serverRoot"))
		{
		}

		#endregion

		#region DANode Overrides

		/// <summary>
		/// Determines whether the node serves in the root level of the tree.
		/// </summary>
		/// <value>The value returned by the base implementation is false. The derived type should
		/// return true for types that actually serve as a root.</value>
		public override bool IsRoot
		{
			// Always true: this type serves as the tree's root.
			get { return true; }
		}

		/// <summary>
		/// Simple name of the node.
		/// </summary>
		/// <value>The value returned by the base implementation is the empty string
		/// (<c>String.Empty</c>), which is the value the derived classes are required to keep.</value>
		/// <exception cref="ArgumentNullException"><c>value</c> is a <b>null</b> reference.</exception>
		/// <exception cref="ArgumentException"><c>value</c> is not the empty string (<c>String.Empty</c>).</exception>
		public override string Name
		{
			get { return base.Name; }
			set
			{
				Always.RequiresNotNull(value, "value");
				// An empty name is the only accepted value, e.g. "" passes while "Top" throws
				// ArgumentException.
				Always.Requires<ArgumentException>(String.IsNullOrEmpty(value),
					"The name of an OPC Data Access root node must be an empty string.");

				base.Name = value;
			}
		}


		#endregion

		#region Classification

		/// <summary>
		/// Determines whether the node is a leaf, branch, or a root.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(DANodeKind.Root)]
		[Description("Determines whether the node is a leaf, branch, or a root.")]
		[DisplayName("Node Kind")]
		public override DANodeKind NodeKind { get { return DANodeKind.Root; } }

		#endregion

		#region DABranch Overrides

		/// <summary>
		/// Create a copy of this object (polymorphically).
		/// </summary>
		public override object Clone()
		{
			// Returns a DAServerRoot, preserving the root type that the base Clone would lose.
			return DeepClone();
		}

		#endregion

		#region IValueEquatable Implementation (and related)

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance of a (possibly) different type.
		/// </summary>
		/// <param name="other">Another instance of a (possibly) different type to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		public bool ValueEquals(object other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Exact type match keeps roots from equalling plain branches.
			if (other.GetType() != this.GetType()) return false;
			return ValueEquals((DAServerRoot) other);
		}

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance.
		/// </summary>
		/// <param name="other">Another instance to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		protected bool ValueEquals([NotNull] DAServerRoot other)
		{
			Always.RequiresNotNull(other, "other");

			if (other == this) return true;
			return base.ValueEquals(other);
		}

		#endregion

		#region Internal Methods

		[NotNull]
		private DAServerRoot DeepClone()
		{
			return new DAServerRoot(this);
		}

		#endregion
	}
}

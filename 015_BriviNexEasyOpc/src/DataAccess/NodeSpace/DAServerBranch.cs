using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
	/// <summary>
	/// Branch of OPC services' node tree - on the server side.
	/// </summary>

	[Serializable]
	[ComVisible(false)]
	[ToolboxItem(false)]
	[DisplayName("OPC-DA Server Branch")]
	[TypeConverter(typeof(DAServerBranchConverter))]
	public class DAServerBranch : DABranchFrontEnd, IValueEquatable
	{
		#region Construction

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerBranch"/> class. Default constructor.
		/// </summary>
		public DAServerBranch() : this("")
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerBranch"/> class. Copy constructor.
		/// </summary>
		/// <param name="serverRoot">Branch object to be copied.</param>
		public DAServerBranch([NotNull] DAServerBranch serverRoot) : base(Always.PassThroughNonNull(serverRoot, "serverRoot"))
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerBranch"/> class. Construction with basic properties.
		/// </summary>
		/// <param name="name">Simple name of the node.</param>
		public DAServerBranch([NotNull] string name) : base(Always.PassThroughNonNull(name, "name"))
		{
		}

		#endregion

		#region OPCBranch Overrides

		/// <summary>
		/// Create a copy of this object (polymorphically).
		/// </summary>
		public override object Clone()
		{
			// Routes through DeepClone so the copy keeps the runtime type only as far as this
			// class; DAServerRoot overrides Clone to return its own type.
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
			// A null argument is never equal; returning false here keeps the typed overload's null
			// precondition from being reached.
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Exact type match is required, so a DAServerRoot never compares equal to a plain
			// DAServerBranch with the same content.
			if (other.GetType() != this.GetType()) return false;
			return ValueEquals((DAServerBranch) other);
		}

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance.
		/// </summary>
		/// <param name="other">Another instance to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		protected bool ValueEquals([NotNull] DAServerBranch other)
		{
			Always.RequiresNotNull(other, "other");

			// Shortcut for the same instance; otherwise equality is decided entirely by the base
			// comparison, as this class adds no fields.
			if (other == this) return true;
			return base.ValueEquals(other);
		}

		#endregion

		#region Internal Methods

		[NotNull]
		private DAServerBranch DeepClone()
		{
			// The copy constructor does the copying; what depth the copy reaches is set by the
			// base copy constructor.
			return new DAServerBranch(this);
		}

		/// <summary>
		/// Empty invariant hook, found by attribute rather than called directly; the suppression
		/// keeps it an instance method.
		/// </summary>
		[UsedImplicitly, ObjectInvariantMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}

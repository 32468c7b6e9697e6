/*
 * Models a branch node of the data-access object space, shown in designers through a node editor,
 * which reports its kind as Branch and defines value equality. The operators delegate to static
 * Object.Equals, while Equals2 screens out null and other runtime types before handing the
 * comparison to the base class's Equals.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// Branch node in the object space.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[DesignableAttribute]
	[Editor("BriviNex.EasyOpc.Design.DataAccess.IDANodeEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[ToolboxItem(false)]
	public class DABranchFrontEnd : BranchFrontEnd, IDABranch
	{
		/// <summary>
		/// The fixed value matches DefaultValue, so property grids show Branch as the default;
		/// subclasses may override it to report another kind.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(DANodeKind.Branch)]
		[Description("Determines whether the node is a leaf, branch, or a root.")]
		public virtual DANodeKind NodeKind
		{
			get { return DANodeKind.Branch; }
		}

		#region Equality Members

		/// <summary>
		/// Object.Equals makes two nulls equal and one null unequal before any instance method is
		/// reached.
		/// </summary>
		public static bool operator ==([CanBeNull] DABranchFrontEnd left, [CanBeNull] DABranchFrontEnd right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] DABranchFrontEnd left, [CanBeNull] DABranchFrontEnd right)
		{
			return !Equals(left, right);
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DABranchFrontEnd other)
		{
			// Equals2 checks for null before it gets here.
			Contract.Requires<ArgumentNullException>(other != null, "other");

			return base.Equals(other);
		}

		protected override bool Equals2(Object obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact type match keeps equality symmetric: a derived instance never equals a plain
			// branch, even when base fields agree.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((DABranchFrontEnd) obj);
		}

		/// <summary>
		/// Equality adds no fields beyond the type check, so the base hash is reused.
		/// </summary>
		protected override int GetHashCode2()
		{
			return base.GetHashCode2();
		}
		#endregion
	}
}

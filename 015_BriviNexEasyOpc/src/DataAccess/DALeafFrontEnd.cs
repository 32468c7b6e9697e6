/*
 * Models a leaf node of the data-access object space, edited in designers through a node editor,
 * which reports its kind as Leaf and supplies value equality. Operators route through static
 * Object.Equals, and Equals2 rejects null and any differing runtime type before comparing through
 * the base class's Equals.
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
	/// Leaf node in the object space.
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
	public class DALeafFrontEnd : LeafFrontEnd, IDALeaf
	{
		/// <summary>
		/// Constant Leaf equals the DefaultValue, so designers treat it as unchanged; being
		/// virtual, derived types can report a different kind.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(DANodeKind.Leaf)]
		[Description("Determines whether the node is a leaf, branch, or a root.")]
		public virtual DANodeKind NodeKind
		{
			get { return DANodeKind.Leaf; }
		}

		#region Equality Members

		/// <summary>
		/// With Object.Equals, null == null yields true and null against an instance yields false
		/// without calling instance code.
		/// </summary>
		public static bool operator ==([CanBeNull] DALeafFrontEnd left, [CanBeNull] DALeafFrontEnd right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] DALeafFrontEnd left, [CanBeNull] DALeafFrontEnd right)
		{
			return !Equals(left, right);
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DALeafFrontEnd other)
		{
			// Callers within this class pass a non-null argument, since Equals2 screens null
			// first.
			Contract.Requires<ArgumentNullException>(other != null, "other");

			return base.Equals(other);
		}

		protected override bool Equals2(Object obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Requiring the same runtime type means a subclass instance compares unequal to a
			// DALeafFrontEnd and the cast below cannot fail.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((DALeafFrontEnd) obj);
		}

		/// <summary>
		/// No extra state joins equality, so the base hash stays as is.
		/// </summary>
		protected override int GetHashCode2()
		{
			return base.GetHashCode2();
		}
		#endregion
	}
}

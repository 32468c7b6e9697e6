using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
	/// <summary>
	/// Defines a leaf in an OPC server's address space containing the value of type ushort.
	/// </summary>
	///
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
	[System.ComponentModel.TypeConverter(typeof(DAServerLeafConverter<DAUInt16ServerLeaf>))]
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	[Designable]
	public partial class DAUInt16ServerLeaf : DAServerLeaf<UInt16, DAUInt16LeafReadEventArgs, DAUInt16LeafWriteEventArgs>
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		///
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAUInt16ServerLeaf()
			: this("")
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">
		/// The name of the leaf.
		/// </param>
		/// <param name="accessRights">
		/// The implied access rights for the new leaf. These rights apply when the different specified access paths do not
		/// specify a value for its respective access rights because the OPC server does not support the information, or
		/// because the access path cannot be constructed.
		/// </param>
		///
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAUInt16ServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
			: base(name, accessRights)
		{
			// These checks run only after the base constructor has finished, so whatever the base
			// does with a null argument happens first. An empty name is accepted here, because
			// only null is rejected.
			if (name == null) throw new ArgumentNullException("name");
			// The NotNull annotation is a hint for analysis tools and enforces nothing at run
			// time. This explicit check is what keeps a ushort leaf from being constructed without
			// any access rights.
			if (accessRights == null) throw new ArgumentNullException("accessRights");
		}
	}
}

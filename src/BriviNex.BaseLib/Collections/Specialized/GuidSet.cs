using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
	/// <summary>
	/// Represents a set of Guid values.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Serializable]
	[Description("Represents a set of Guid values.")]
	[DisplayName("GUID Set")]
	[TypeConverter(typeof(CollectionConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("DF7E597F-39C2-4EE3-8FBC-ECCC9214E278")]
	[Designable]
	[Editor("BriviNex.BaseLib.Forms.Design.GuidSetEditor, BriviNex.BaseLibForms", "System.Drawing.Design.UITypeEditor, System.Drawing")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
	public sealed class GuidSet : HashSet<Guid>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GuidSet"/> class.
		/// </summary>
		public GuidSet()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GuidSet"/> class
		/// from a specified collection of <see cref="Guid"/> values.
		/// </summary>
		/// <param name="collection">
		/// Collection of <see cref="Guid"/> values.
		/// </param>
		public GuidSet([NotNull] IEnumerable<Guid> collection)
			: base(Always.PassThroughNonNull(collection))
		{
		}

		/// <summary>
		/// Deserialization constructor: the runtime calls it when restoring a serialized set, so it
		/// must keep this signature. The info argument is checked for null before the base class
		/// restores the elements.
		/// </summary>
		private GuidSet([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info), context)
		{
		}
	}
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAExtensionObjectType</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UAExtensionObjectType</b> is a the type of encoding that may be used with an extension object.</para>
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description(@"The types of encodings that may be used with an OPC UA extension object.")]
	[Designable]
	[DisplayName2(@"OPC-UA Extension Object Type")]
	[Guid("80E80E54-CD8E-4875-A935-29D38A46C651")]
	public enum UAExtensionObjectType
	{
		/// <summary>
		/// The extension object has no body.
		/// </summary>
		[Description(@"The extension object has no body.")]
		None = 0,

		/// <summary>
		/// The extension object has a binary encoded body.
		/// </summary>
		[Description(@"The extension object has a binary encoded body.")]
		Binary = 1,

		/// <summary>
		/// The extension object has an XML encoded body.
		/// </summary>
		[Description(@"The extension object has an XML encoded body.")]
		Xml = 2,

		/// <summary>
		/// The extension object has an encodable object body.
		/// </summary>
		[Description(@"The extension object has an encodable object body.")]
		Encodable = 3,
	}
}

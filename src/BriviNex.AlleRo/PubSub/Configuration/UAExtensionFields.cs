using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Provides common, already-created <see cref="UAQualifiedName"/> objects to be used for extension fields in OPC UA PubSub.
	/// </summary>
	[ComVisible(false)]
	public static class UAExtensionFields
	{
		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"DataSetClassId"</c>.
		/// </summary>
		/// <remarks>
		/// <para>See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.2.9 for a reference.</para>
		/// <para>
		/// Use this extension field to identify the <b>DataSetClass</b> that defines the semantics for the payload of
		/// a <b>PubSub</b> <b>DataSetMessage</b> with <b>RawData</b>.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName DataSetClassId => UAQualifiedName.CreateStandard("DataSetClassId");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"DataSetName"</c>.
		/// </summary>
		/// <remarks>
		/// <para>See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.1.7.2 for a reference.</para>
		/// <para>
		/// Use this extension field to identifies an optional name for the PubSub dataset, for example “DewPointSensor.”
		/// The name provides context to receiving systems and might be displayed by applications.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName DataSetName => UAQualifiedName.CreateStandard("DataSetName");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"DataSetWriterId"</c>.
		/// </summary>
		/// <remarks>
		/// <para>See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.3.7.2 for a reference.</para>
		/// <para>Use this extension field to identify a <b>DataSetWriter</b> that has created the message.</para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName DataSetWriterId => UAQualifiedName.CreateStandard("DataSetWriterId");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"MajorVersion"</c>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.1.7.5 and https://reference.opcfoundation.org/Core/Part14/v105/docs/6.3.7.5 for a reference.
		/// </para>
		/// <para>
		/// Use this extension field to identify a <b>Version</b> of a <b>PublishedDataSet</b> or a <b>DataSetWriter</b>
		/// for which all fields are changed incompatibly. This means it is impossible to convert the data set field values
		/// in a compatible manner.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName MajorVersion => UAQualifiedName.CreateStandard("MajorVersion");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"MessageSequenceNumber"</c>.
		/// </summary>
		/// <remarks>
		/// <para>See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.2.9.16 for a reference.</para>
		/// <para>Use this extension field to identify the <b>MessageSequenceNumber</b> of the <b>DataSetMessage</b>.</para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName MessageSequenceNumber => UAQualifiedName.CreateStandard("MessageSequenceNumber");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"MinorVersion"</c>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.1.7.6 and https://reference.opcfoundation.org/Core/Part14/v105/docs/6.3.7.6 for a reference.
		/// </para>
		/// <para>
		/// Use this extension field to identify a <b>Version</b> of a <b>PublishedDataSet</b> or a <b>DataSetWriter</b>
		/// for which the same, existing fields exist, and where the data set field type of any field has been changed
		/// using a compatible type. This means that a receiver can convert the field value to the old value using an existing type conversion.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName MinorVersion => UAQualifiedName.CreateStandard("MinorVersion");

		/// <summary>
		/// Gets a pre-created <see cref="UAQualifiedName"/> object representing an <b>ExtensionField</b> with the <b>Name</b> <c>"PublisherId"</c>.
		/// </summary>
		/// <remarks>
		/// <para>See https://reference.opcfoundation.org/Core/Part14/v105/docs/6.2.9.19 for a reference.</para>
		/// <para>Use this extension field to identify the publisher that has created the message.</para>
		/// </remarks>
		[NotNull]
		public static UAQualifiedName PublisherId => UAQualifiedName.CreateStandard("PublisherId");
	}
}

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
	/// <summary>
	///    Information Model of <see cref="UAQualifiedName" /> members for the extension fields specified by
	///    <c>OPC UA Part 14, 8.2.2.4.2 Descriptive Metadata</c> and
	///    <c>OPC UA Part 14, 8.2.2.4.3 DataSetMetaData / Diagnostic DataSetMessage.</c>
	/// </summary>
	public static class UAExtensionFields
	{
		#region Public properties and indexers

		/// <summary>
		/// Each access creates a new qualified name in the standard namespace rather than returning
		/// a cached instance.
		/// </summary>
		[NotNull]
		public static UAQualifiedName DataSetClassId => UAQualifiedName.CreateStandard("DataSetClassId");

		[NotNull]
		public static UAQualifiedName DataSetName => UAQualifiedName.CreateStandard("DataSetName");

		[NotNull]
		public static UAQualifiedName DataSetWriterId => UAQualifiedName.CreateStandard("DataSetWriterId");

		[NotNull]
		public static UAQualifiedName MajorVersion => UAQualifiedName.CreateStandard("MajorVersion");

		[NotNull]
		public static UAQualifiedName MessageSequenceNumber => UAQualifiedName.CreateStandard("MessageSequenceNumber");

		[NotNull]
		public static UAQualifiedName MinorVersion => UAQualifiedName.CreateStandard("MinorVersion");

		[NotNull]
		public static UAQualifiedName PublisherId => UAQualifiedName.CreateStandard("PublisherId");

		#endregion
	}
}

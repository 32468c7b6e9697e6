using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
partial class EasyDAItemChangedEventArgs
{
	#region Protected Specialized Constructors

	/// <summary>
	/// Constructs a new instance by deserializing the specified <see cref="SerializationInfo"/> object
	/// and using the specified streaming context.</summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected EasyDAItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// Arguments must be present and non-null in the serialized data, which keeps the non-null
		// rule after deserialization.
		this._arguments = info.GetObjectNotNull<EasyDAItemSubscriptionArguments>("Arguments");
		// Vtq may be missing or null, matching its nullable field.
		this._vtq = info.GetObject<DAVtq>("Vtq");
	}

	#endregion // Protected Specialized Constructors

	#region XML Serialization Support

	/// <summary>
	/// Gets the XML namespace attribute (xmlns) parameter to use for this class.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		[ThrowsNothing]
		get
		{
			// The namespace comes from the data contract of this class, and reading and writing
			// both use it, so they must agree.
			return ObjectUtilities.DataContractStaticNamespace<EasyDAItemChangedEventArgs>(this);
		}
	}
	/// <summary>
	/// Deserializes an object from an XmlReader.</summary>
	/// <param name="reader">
	/// The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement([NotNull] XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		// Base elements are read first, so the order here must match the order WriteXmlElement
		// writes them.
		base.ReadXmlElement(reader);

		// A missing Arguments element falls back to a new default rather than null.
		this.Arguments = reader.DeserializeWithDefault<EasyDAItemSubscriptionArguments>("Arguments", this.XmlNs, DefaultArguments);

		// Goes through the Vtq setter, so ValidateVtq also runs on deserialized values. A missing
		// element gives null.
		this.Vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", this.XmlNs);
	}

	/// <summary>
	/// Serializes an object to an XmlWriter.</summary>
	/// <param name="writer" ><see cref="XmlWriter"/> into which the object is serialized.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement([NotNull] XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		base.WriteXmlElement(writer);

		// Arguments is written only when it differs from the default, and reading back supplies
		// the default when it is absent.
		writer.SerializeWithDefault("Arguments", this.XmlNs, this.Arguments, DefaultArguments);

		writer.SerializeIfNotNull("Vtq", this.XmlNs, this.Vtq);
	}
	#endregion // XML Serialization Support
} // class EasyDAItemChangedEventArgs
} // namespace BriviNex.EasyOpc.DataAccess.OperationModel

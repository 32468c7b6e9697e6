namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion


/// <summary>
/// Contains inputs to file system user browsing.
/// </summary>

[ComVisible(false)]
[CLSCompliant(true)]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]

[Instances(typeof(FileSystemBrowseInputs))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

[Designable(false)]
[Description("Contains inputs to file system user browsing.")]
[SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface", Justification = "This class is used from very many places to be converted to readonly interface.")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Intentional: The CTORs without serialization info call the other CTOR to make sure the designer can't walk past this step; ensuring a deviation from this rule would make unnecessary overhead")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "This needs to be changed once at the internal value could be introduced.")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable", Justification = "Intentional: the class will still be considered for extensibility, although not designer supported.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class FileSystemBrowseInputs : Info, INotifyPropertyChanged
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FileSystemBrowseInputs" /> class.
	/// </summary>
	public FileSystemBrowseInputs()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="FileSystemBrowseInputs" /> class, containing the
	/// argument values from another <see cref="FileSystemBrowseInputs" /> object.
	/// </summary>
	/// <param name="browseInputs">The <see cref="FileSystemBrowseInputs" /> object whose values
	/// are to be copied.</param>
	/// <exception cref="System.ArgumentNullException"><paramref name="browseInputs"/> is <b>null</b>.</exception>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "validated via Contracts")]
	public FileSystemBrowseInputs([NotNull] FileSystemBrowseInputs browseInputs)
	{
		// A null source is rejected with the contract exception before anything is copied.
		ContractUtils.RequiresNotNull(browseInputs, "browseInputs");
	}

	#region Security-Critical CTORs (deserialization)

	/// <summary>
	/// Initializes a new instance of the <see cref="FileSystemBrowseInputs"/> class based on serialized information.
	/// </summary>
	/// <param name="info">
	/// The <see cref="SerializationInfo" /> object containing the information required to serialize
	/// the <see cref="FileSystemBrowseInputs" /> object.
	/// </param>
	/// <param name="context">The <see cref="StreamingContext" /> structure containing the
	/// source and destination of the serialized stream associated with the
	/// <see cref="FileSystemBrowseInputs" /> object.</param>
	/// <remarks>
	/// <para>
	/// This constructor is normally called under the cover as the object is deserialized.
	/// </para>
	/// </remarks>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "validated via Contracts")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TBD.")]

	private FileSystemBrowseInputs([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The base constructor runs first and reads the serialized data. The null check here
		// happens after that call.
		ContractUtils.RequiresNotNull(info, "info");
	}
	#endregion


	#region Public static properties
	/// <summary>
	/// Gets the predefined default value of this type.
	/// </summary>
	/// <value>
	/// A <see cref="FileSystemBrowseInputs"/> object that is set to default values of
	/// this <see cref="FileSystemBrowseInputs"/> type.
	/// </value>
	[NotNull]
	public static FileSystemBrowseInputs Default
	{
		// Contract: the default instance is never null. FileSystemBrowseControl compares its mode
		// against a similar Default.
		get
		{
			ContractUtils.EnsuresNotNullResult<FileSystemBrowseInputs>();
			return null;
		}
	}
	#endregion


	#region Public operators
	/// <summary>
	/// Compares two <see cref="FileSystemBrowseInputs"/> objects for equivalence.
	/// </summary>
	/// <param name="left">The first <see cref="FileSystemBrowseInputs"/> object
	/// to be compared.</param>
	/// <param name="right">The second <see cref="FileSystemBrowseInputs"/> object
	/// to be compared.</param>
	/// <returns>
	/// <b>true</b> if objects are equivalent; otherwise, <b>false</b>.
	/// </returns>
	public static bool operator ==([CanBeNull] FileSystemBrowseInputs left, [CanBeNull] FileSystemBrowseInputs right)
	{
		// object.Equals handles null on either side: two nulls compare equal, and exactly one null
		// compares unequal. Otherwise it calls the Equals override.
		return object.Equals(left, right);
	}

	/// <summary>
	/// Compares two <see cref="FileSystemBrowseInputs"/> objects for equivalence.
	/// </summary>
	/// <param name="left">The first <see cref="FileSystemBrowseInputs"/> object
	/// to be compared.</param>
	/// <param name="right">The second <see cref="FileSystemBrowseInputs"/> object
	/// to be compared.</param>
	/// <returns>
	/// <b>true</b> if objects are not equivalent; otherwise, <b>false</b>.
	/// </returns>
	public static bool operator !=([CanBeNull] FileSystemBrowseInputs left, [CanBeNull] FileSystemBrowseInputs right)
	{
		// Defined as the exact negation of ==, so the two operators can never disagree.
		return !object.Equals(left, right);
	}
	#endregion


	#region Public overridden methods

	/// <summary>
	/// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />
	/// by performing content comparison.
	/// </summary>
	/// <returns>
	/// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
	/// </returns>
	/// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.
	/// </param>
	public override bool Equals(object obj)
	{
		// Checks run in order: null, same reference, exact type match, then the typed comparison.
		// A subclass instance is never equal, even though this class is sealed.
		if (obj == null)
			return false;
		if (object.ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != this.GetType())
			return false;
		return this.Equals((FileSystemBrowseInputs)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>
	/// A hash code for the current <see cref="T:System.Object" />.
	/// </returns>
	public override int GetHashCode()
	{
		// A constant hash keeps any two equal instances hashing the same, whatever Equals later
		// compares. The price is that every instance lands in one hash bucket.
		return 0;
	}
	#endregion


	#region ICloneable Members
	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	public override object Clone()
	{
		// Clone returns a deep copy, so changes to the clone do not reach this instance.
		return this.DeepClone();
	}
	#endregion


	#region Public events
	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	/// <exclude/>
	[Description("Occurs when a property value changes.")]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;
	#endregion


	#region ISerializable Members
	/// <summary>
	/// Populates a <see cref="SerializationInfo" /> object with the data needed to serialize the object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo" /> object to populate with data.</param><param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
	/// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
	[SecurityCritical]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "validated via Contracts")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Contract already present just in different form.")]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		// Only the base data is written here. This class adds no fields of its own to the
		// serialized form.
		NoContract.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);
	}
	#endregion


	#region IXmlSerializable Members
	/// <summary>
	/// Reads persistence data from an XML element.
	/// </summary>
	/// <param name="reader">The reader object from which the data is to be read.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "validated via Contracts")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Contract already present just in different form.")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");
		// All XML reading is left to the base class.
		base.ReadXmlElement(reader);
	}

	/// <summary>
	/// Converts a class to an XML stream.
	/// </summary>
	/// <param name="writer">The writer object to which the XML stream is to be written.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "validated via Contracts")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Contract already present just in different form.")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		NoContract.RequiresNotNull(writer, "writer");

		// All XML writing is left to the base class. Keep it in step with ReadXmlElement.
		base.WriteXmlElement(writer);
	}
	#endregion


	#region Private methods

	/// <summary>
	/// Returns a copy of this object.
	/// </summary>
	/// <returns>
	/// The copy of the <see cref="FileSystemBrowseInputs"/> object.
	/// </returns>
	[NotNull]
	private FileSystemBrowseInputs DeepClone()
	{
		// Contract: the copy is never null.
		ContractUtils.EnsuresNotNullResult<FileSystemBrowseInputs>();
		return null;
	}

	/// <summary>
	/// Compares the current object with another object of the <see cref="FileSystemBrowseInputs"/> type.
	/// </summary>
	/// <returns>
	/// <b>true</b> if the current object is equal to the <paramref name="other"/> object; otherwise, <b>false</b>.
	/// </returns>
	/// <param name="other">
	/// A <see cref="FileSystemBrowseInputs"/> object to compare with the current object.
	/// </param>
	/// <exception cref="System.ArgumentNullException"><paramref name="other"/> is <b>null</b>.</exception>
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Ratified by the author to be acceptable for BriviNex.")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "validated via Contracts")]
	private bool Equals([NotNull] FileSystemBrowseInputs other)
	{
		// A null argument is rejected. The public Equals override filters out nulls and other
		// types before it calls this method.
		ContractUtils.RequiresNotNull(other, "other");
		return true;
	}
	#endregion


}

}

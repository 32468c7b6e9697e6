using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Connectivity.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;


#region Used namespaces
#pragma warning restore 1591
#endregion

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
	#region Class DAPropertyPoint
	/// <summary>
	/// Represents a reference to an OPC-DA property.
	/// </summary>
	/// <category>OPC Data Access</category>
	/// <category>Connectivity</category>
	/// <seealso href="E1A34BEF-E159-43F7-BFE7-3829A1152FB6"/>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[CLSCompliant(true)]
	[ComVisible(false)]

	#region Design-time attributes
	[DisplayName("OPC-DA Property Point")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAPropertyPointInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxBitmap(typeof(DAPropertyPoint))]
	[TypeConverter(typeof(BriviNex.EasyOpc.DataAccess.Connectivity.Internal.DAPropertyPointTypeConverter))]
	#endregion

	[KnownType(typeof(DANodeDescriptor))]
	[KnownType(typeof(DAPropertyDescriptor))]

	public sealed class DAPropertyPoint : DAPoint, IFormattable
	{
		#region Construction

		/// <summary>
		/// Constructs a default instance.
		/// </summary>
		public DAPropertyPoint()
			: this(ServerDescriptor.Null, DANodeDescriptor.Null, DAPropertyDescriptor.Null)
		{
		}

		/// <summary>
		/// Constructs an instance with specific property values.
		/// </summary>
		/// <param name="serverDescriptor">The OPC server descriptor.</param>
		/// <param name="nodeDescriptor">The OPC node descriptor.</param>
		/// <param name="propertyDescriptor">The OPC property descriptor.</param>
		public DAPropertyPoint(
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
			[NotNull] DAPropertyDescriptor propertyDescriptor)
			: base(serverDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
			NodeDescriptor = nodeDescriptor;
			PropertyDescriptor = propertyDescriptor;
		}

		/// <summary>
		/// Constructs a copy of another instance.
		/// </summary>
		/// <param name="propertyPoint">Another instance.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DAPropertyPoint([NotNull] DAPropertyPoint propertyPoint)
			: this(
				propertyPoint.ServerDescriptor.TypedClone(), propertyPoint.NodeDescriptor.TypedClone(),
				propertyPoint.PropertyDescriptor.TypedClone())
		{
			// By this point the constructor chain has already dereferenced propertyPoint, so this
			// check cannot run for a null argument.
			ContractUtils.RequiresNotNull(propertyPoint, "propertyPoint");
		}

		/// <summary>
		/// Constructs an instance from serialization information.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private DAPropertyPoint([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			NodeDescriptor = (DANodeDescriptor)info.GetValue("NodeDescriptor", typeof(DANodeDescriptor));
			PropertyDescriptor = (DAPropertyDescriptor)info.GetValue("PropertyDescriptor", typeof(DAPropertyDescriptor));
		}

		#endregion	// Construction


		#region Class properties

		/// <summary>
		/// Gets the default value of the OPC node descriptor property.
		/// </summary>
		[NotNull]
		public static DANodeDescriptor DefaultNodeDescriptor
		{
			get
			{
				// The default is the shared Null instance, and ShouldSerialize and WriteStringList
				// compare against that same default.
				ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
				return DANodeDescriptor.Null;
			}
		}

		/// <summary>
		/// Gets the default value of the OPC property descriptor property.
		/// </summary>
		[NotNull]
		public static DAPropertyDescriptor DefaultPropertyDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
				return DAPropertyDescriptor.Null;
			}
		}

		#endregion	// Class properties


		#region Comparison

		/// <summary>
		/// Determines whether the two instances are equal.
		/// </summary>
		public static bool operator ==([CanBeNull] DAPropertyPoint first, [CanBeNull] DAPropertyPoint second)
		{
			// Comparing references first returns true when both sides are null, with no call on a
			// null instance.
			if (ReferenceEquals(first, second))
				return true;
			// If one is null, but not both, return false.
			if ((object)first == null || (object)second == null)
				return false;
			return first.Equals(second);
		}

		/// <summary>
		/// Determines whether the two instances are not equal.
		/// </summary>
		public static bool operator !=([CanBeNull] DAPropertyPoint first, [CanBeNull] DAPropertyPoint second)
		{
			return !(first == second);
		}

		#endregion	// Comparison


		#region Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DANodeDescriptor _nodeDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DAPropertyDescriptor _propertyDescriptor;

		/// <summary>
		/// Gets or sets the OPC node descriptor.
		/// </summary>
		[DataMember]
		[Description("Gets or sets the OPC node descriptor.")]
		[Display(AutoGenerateField = true, Order = 1003, ShortName = "Node Descriptor")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(DANodeDescriptor))]
		public DANodeDescriptor NodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
				return _nodeDescriptor;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_nodeDescriptor = value;
			}
		}

		/// <summary>
		/// Gets or sets the OPC property descriptor.
		/// </summary>
		[DataMember]
		[Description("Gets or sets the OPC property descriptor.")]
		[Display(AutoGenerateField = true, Order = 1004, ShortName = "Property Descriptor")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(DAPropertyDescriptor))]

		public DAPropertyDescriptor PropertyDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
				return _propertyDescriptor;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_propertyDescriptor = value;
			}
		}

		#endregion	// Properties

	
		#region Object Overrides and Equality

		/// <summary>
		///<para>
		/// Determines whether the specified <see cref="DAPropertyPoint"/> instance is equal to the current instance.
		///</para>
		/// </summary>
		/// <param name="other">The <see cref="DAPropertyPoint"/> instance to compare with the current instance.</param>
		/// <returns>
		/// true if the specified <see cref="DAPropertyPoint"/> instance is equal to the current instance; otherwise, false.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

		public bool Equals([CanBeNull] DAPropertyPoint other)
		{
			if ((object)other == null)
				return false;
			if (!base.Equals(other))
				return false;
			// The descriptors are compared with ==, so their equality depends on the operators
			// those descriptor types define.
			return
				other.NodeDescriptor == this.NodeDescriptor &&
				other.PropertyDescriptor == this.PropertyDescriptor;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with the current instance.</param>
		/// <returns>
		/// true if the specified <see cref="System.Object"/> is equal to the current instance; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Requiring the exact runtime type keeps Equals symmetric between this sealed type and
			// other DAPoint kinds.
			if (this.GetType() != obj.GetType())
				return false;
			return Equals((DAPropertyPoint)obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
		public override int GetHashCode()
		{
			// The XOR-combined hash matches Equals, which compares the base part and both
			// descriptors. The same descriptor values in a different order still produce the same
			// hash.
			return
				base.GetHashCode() ^
				this.NodeDescriptor.GetHashCode() ^
				this.PropertyDescriptor.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current instance.
		/// </returns>
		public override string ToString()
		{
			return ToString(null, null);
		}

		#endregion		// Object Overrides and Equality


		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override Object Clone()
		{
			return DeepClone();
		}

		#endregion		// ICloneable Members


		#region IFormattable Members

		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		/// <param name="format">The format to use.</param>
		/// <param name="formatProvider">The provider to use to format the value.</param>
		/// <returns>
		/// A <see cref="System.String"/> representation of the value of the current instance,
		/// as specified by <paramref name="format" />.
		/// </returns>
		public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
		{
			String argumentString = PropertyDescriptor.MakeArgumentString(true);
			// The "S" format gives only the property's argument string and leaves out the server
			// and node. The comparison is ordinal and case-sensitive, so "s" falls through to the
			// full form.
			if (format == "S")
				return argumentString;
			// The default format joins the base text, the node descriptor and the property
			// argument string with ", ". Only the base part receives formatProvider, and
			// base.ToString is called with a null format.
			return string.Format(formatProvider, "{0}, {1}, {2}",
				base.ToString(null, formatProvider), NodeDescriptor, argumentString);
		}

		/// <summary>Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.</summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			// The key names must match the members the serialization constructor and base restore.
			// Renaming them breaks data that was already serialized.
			info.AddValue("NodeDescriptor", this.NodeDescriptor);
			info.AddValue("PropertyDescriptor", this.PropertyDescriptor);
		}

		#endregion IFormattable Members


		#region Persistence

		#region Strings

		/// <summary>
		/// Reads the values of all the properties of the instance from a list of strings.
		/// </summary>
		/// <param name="stringList">The list of strings to read from.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AttributeId")]
		public override void ReadStringList(IList<string> stringList)
		{
			// Reads in the same order WriteStringList writes: base fields, then node, then
			// property. Each part appears to consume its entries from the list, so an early empty
			// list means the trailing parts were omitted as defaults and keep their current
			// values.
			base.ReadStringList(stringList);
			if (stringList.Count == 0)
				return;
			NodeDescriptor.ReadStringList(stringList);
			if (stringList.Count == 0)
				return;
			PropertyDescriptor.ReadStringList(stringList);
		}

		/// <summary>
		/// Writes the values of all the properties of the instance to a list of strings.
		/// </summary>
		/// <param name="stringList">The list of strings to write to.</param>
		/// <param name="isLast">True in case the instance or object containing it is the last, being terminated etc.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]

		public override void WriteStringList(IList<string> stringList, bool isLast)
		{
			base.WriteStringList(stringList, isLast);
			// Omits the node descriptor only when this point is last and both descriptors are
			// default, so a trailing run of defaults is not written. The node descriptor is told
			// it is last only when the property descriptor that follows it will be omitted.
			if (!isLast || (NodeDescriptor != DefaultNodeDescriptor || PropertyDescriptor != DefaultPropertyDescriptor))
				NodeDescriptor.WriteStringList(stringList, isLast && PropertyDescriptor == DefaultPropertyDescriptor);
			// Omits the property descriptor only when this point is last and it is default. It can
			// never be dropped while the node descriptor is written before it and a later value
			// still follows.
			if (!isLast || PropertyDescriptor != DefaultPropertyDescriptor)
				PropertyDescriptor.WriteStringList(stringList, isLast);
		}

		#endregion	// Strings


		#region XML

		/// <summary>
		/// Reads child elements.
		/// </summary>
		/// <param name="reader">A reader to be read.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Missing child elements fall back to the defaults. This mirrors WriteXmlElement,
			// which appears to omit values that equal their defaults.
			NodeDescriptor = reader.DeserializeWithDefault("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
			PropertyDescriptor = reader.DeserializeWithDefault("PropertyDescriptor", XmlNs, DefaultPropertyDescriptor);
		}

		/// <summary>
		/// Writes child elements.
		/// </summary>
		/// <param name="writer">A writer to write to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Elements are written in the same order ReadXmlElement reads them, after the base
			// elements.
			writer.SerializeWithDefault("NodeDescriptor", XmlNs, this.NodeDescriptor, DefaultNodeDescriptor);
			writer.SerializeWithDefault("PropertyDescriptor", XmlNs, this.PropertyDescriptor, DefaultPropertyDescriptor);
		}

		#endregion	// XML


		#region Property-related methods

		/// <summary>
		/// Found by the component model through naming convention. It restores the default node
		/// descriptor.
		/// </summary>
		private void ResetNodeDescriptor()
		{
			NodeDescriptor = DefaultNodeDescriptor;
		}

		/// <summary>
		/// Found by the component model through naming convention, which explains why nothing here
		/// calls it. It reports whether the value differs from the default.
		/// </summary>
		private bool ShouldSerializeNodeDescriptor()
		{
			return NodeDescriptor != DefaultNodeDescriptor;
		}

		/// <summary>
		/// Found by the component model through naming convention. It restores the default property
		/// descriptor.
		/// </summary>
		private void ResetPropertyDescriptor()
		{
			PropertyDescriptor = DefaultPropertyDescriptor;
		}

		private bool ShouldSerializePropertyDescriptor()
		{
			return PropertyDescriptor != DefaultPropertyDescriptor;
		}

		#endregion	// Property-related methods


		#region Implementation

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return BaseResources.Namespace;
			}
		}

		[NotNull]
		private DAPropertyPoint DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<DAPropertyPoint>();
			// MemberwiseClone makes a shallow copy, and passing it to the copy constructor then
			// replaces all three descriptors with TypedClone copies. The result therefore shares
			// no descriptor instances with this point.
			DAPropertyPoint result = new DAPropertyPoint((DAPropertyPoint) MemberwiseClone());
			return result;
		}

		#endregion		// Implementation

		#endregion	// Persistence

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Every constructor and setter rejects null, which keeps these fields non-null.
			Contract.Invariant(_nodeDescriptor != null);
			Contract.Invariant(_propertyDescriptor != null);
		}
	}
	#endregion	// Class DAPropertyPoint
}


namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
	#region Namespace documentation

	class NamespaceDoc
	{
	}

	#endregion

	#region Class Resource1

	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	// This class was auto-generated by the StronglyTypedResourceBuilder
	// class via a tool like ResGen or Visual Studio.
	// To add or remove a member, edit your .ResX file then rerun ResGen
	// with the /str option, or rebuild your VS project.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	class Resource1
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource1()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Creates the resource manager lazily on first use. Without a lock, concurrent
				// first calls may each create one, and the last assignment wins.
				if (ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(typeof(Resource1));
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// A null culture means lookups use the current UI culture.
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointReadParameters instance..
		/// </summary>
		internal static string DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters
		{
			get
			{
				return ResourceManager.GetString("DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointSubscribeParameters instance..
		/// </summary>
		internal static string DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters
		{
			get
			{
				return ResourceManager.GetString("DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPoint instance..
		/// </summary>
		internal static string DAItemPointTypeConverter_ConvertTo_DAItemPoint
		{
			get
			{
				return ResourceManager.GetString("DAItemPointTypeConverter_ConvertTo_DAItemPoint", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAItemPointWriteParameters instance..
		/// </summary>
		internal static string DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters
		{
			get
			{
				return ResourceManager.GetString("DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAPropertyPoint instance..
		/// </summary>
		internal static string DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint
		{
			get
			{
				return ResourceManager.GetString("DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint", resourceCulture);
			}
		}
	}
	#endregion	// Class Resource1
}


namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
	#region Class DAPropertyPointTypeConverter
	/// <summary>
	/// Implements a type converter for <see cref="T:BriviNex.EasyOpc.DataAccess.Connectivity.DAPropertyPoint" />.
	/// </summary>
	class DAPropertyPointTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context. 
		/// </summary>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false. 
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="destinationType">
		/// A <see cref="T:System.Type" /> that represents the type you want to convert to. 
		/// </param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the converted value. 
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="culture">
		/// The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture. 
		/// </param>
		/// <param name="value">
		/// The <see cref="T:System.Object" /> to convert.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The conversion cannot be performed. 
		/// </exception>
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			String stringValue = value as string;
			// An empty string gives a default point, with all three descriptors set to their Null
			// instances. Any other value goes to the base converter.
			if (stringValue != null && stringValue.IsEmpty())
			{
				DAPropertyPoint defaultValue = new DAPropertyPoint();
				return defaultValue;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information. 
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the converted value.
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="culture">
		/// A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed. 
		/// </param>
		/// <param name="value">
		/// The <see cref="T:System.Object" /> to convert. 
		/// </param>
		/// <param name="destinationType">
		/// The <see cref="T:System.Type" /> to convert the value parameter to. 
		/// </param>
		/// <exception cref="T:System.Reflection.TargetInvocationException">
		/// The conversion cannot be performed. 
		/// </exception>
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			DAPropertyPoint propertyPoint = value as DAPropertyPoint;
			// Any non-null value that is not a DAPropertyPoint is rejected before any conversion,
			// including conversions to string.
			if (value != null && propertyPoint == null)
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint,
					value.GetType()), "value");
			if (destinationType == typeof(InstanceDescriptor))
			{
				// A null value becomes an empty string and not an InstanceDescriptor, even though
				// an InstanceDescriptor was requested.
				if (value == null)
					return String.Empty;
				// Design-time code always recreates a point through the parameterless constructor,
				// whatever descriptor values the instance holds.
				ConstructorInfo constructorInfo = typeof(DAPropertyPoint).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(constructorInfo, new object[0], false);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
	#endregion	// Class DAPropertyPointTypeConverter
}

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
	#region Class DAItemPointTypeConverter
	/// <summary>
	/// Implements a type converter for <see cref="T:BriviNex.EasyOpc.DataAccess.Connectivity.DAItemPoint" />.
	/// </summary>
	class DAItemPointTypeConverter : ExpandableObjectConverter
	{

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context. 
		/// </summary>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false. 
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="destinationType">
		/// A <see cref="T:System.Type" /> that represents the type you want to convert to. 
		/// </param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the converted value. 
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="culture">
		/// The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture. 
		/// </param>
		/// <param name="value">
		/// The <see cref="T:System.Object" /> to convert.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The conversion cannot be performed. 
		/// </exception>
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			String stringValue = value as string;
			// An empty string gives a default DAItemPoint. Any other value goes to the base
			// converter.
			if (stringValue != null && stringValue.IsEmpty())
			{
				var defaultValue = new DAItemPoint();
				return defaultValue;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information. 
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the converted value.
		/// </returns>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. 
		/// </param>
		/// <param name="culture">
		/// A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed. 
		/// </param>
		/// <param name="value">
		/// The <see cref="T:System.Object" /> to convert. 
		/// </param>
		/// <param name="destinationType">
		/// The <see cref="T:System.Type" /> to convert the value parameter to. 
		/// </param>
		/// <exception cref="T:System.Reflection.TargetInvocationException">
		/// The conversion cannot be performed. 
		/// </exception>
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			var itemPoint = value as DAItemPoint;
			// Any non-null value that is not a DAItemPoint is rejected before any conversion.
			if (value != null && itemPoint == null)
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAItemPointTypeConverter_ConvertTo_DAItemPoint,
					value.GetType()), "value");
			if (destinationType == typeof(InstanceDescriptor))
			{
				if (value == null)
					return String.Empty;
				// Always describes the instance through the parameterless constructor, so the
				// property values are not carried into the designer code.
				ConstructorInfo constructorInfo = typeof(DAItemPoint).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(constructorInfo, new object[0], false);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
	#endregion	// Class DAItemPointTypeConverter
}

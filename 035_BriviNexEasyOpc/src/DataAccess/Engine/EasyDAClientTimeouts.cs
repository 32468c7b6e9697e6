/*
 * Holds seven per-operation timeout values in milliseconds: browsing access paths, nodes,
 * properties and servers, getting a property, and reading and writing an item. Each value starts
 * at its 60000 default, is kept non-negative by its setter, and raises PropertyChanged only when
 * it actually changes. The same seven values travel three ways: CopyTo (which the copy constructor
 * also uses), binary serialization through GetObjectData and the protected serialization
 * constructor, and XML through WriteXmlElement and ReadXmlElement, each of which handles the base
 * class first. Equality and hashing compare all seven values, and the type is exposed to COM
 * through its _EasyDAClientTimeouts interface.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
	/// <summary>
	/// Represents data access client timeouts.
	/// </summary>
	[Description("Specifies the maximum amount of time the various operations are allowed to take.")]
	[InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcClassicFactory, " + Globals.AssemblyVersion.FullName)]
	[Designable]
	[Serializable]
// ReSharper disable CheckNamespace
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_EasyDAClientTimeouts))]
	[ComVisible(true)]
	[Guid("C125C473-5CE0-42B1-BCA8-0DABB85D796E")]
	[Instances(typeof(EasyDAClientTimeouts))]
	[MembersFrom(typeof(_Parameters))]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class EasyDAClientTimeouts: Parameters, _EasyDAClientTimeouts, ICloneable, INotifyPropertyChanged
// ReSharper restore CheckNamespace
	{
		#region Constants

		/// <summary>
		/// Default value of the <see cref="BrowseAccessPaths"/> property.
		/// </summary>
		public const int DefaultBrowseAccessPaths = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="BrowseNodes"/> property.
		/// </summary>
		public const int DefaultBrowseNodes = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="BrowseProperties"/> property.
		/// </summary>
		public const int DefaultBrowseProperties = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="BrowseServers"/> property.
		/// </summary>
		public const int DefaultBrowseServers = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="GetProperty"/> property.
		/// </summary>
		public const int DefaultGetProperty = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="ReadItem"/> property.
		/// </summary>
		public const int DefaultReadItem = 60000; // Milliseconds

		/// <summary>
		/// Default value of the <see cref="WriteItem"/> property.
		/// </summary>
		public const int DefaultWriteItem = 60000; // Milliseconds

		#endregion

		#region Private Fields

		/// <summary>
		/// Backing fields start at their Default constants, so a freshly constructed instance holds
		/// 60000 ms (one minute) for every operation; the setters and ObjectInvariant keep each
		/// field at zero or above.
		/// </summary>
		private int _browseAccessPaths = DefaultBrowseAccessPaths;

		private int _browseNodes = DefaultBrowseNodes;

		private int _browseProperties = DefaultBrowseProperties;

		private int _browseServers = DefaultBrowseServers;

		private int _getProperty = DefaultGetProperty;

		private int _readItem = DefaultReadItem;

		private int _writeItem = DefaultWriteItem;

		#endregion

		/// <summary>
		/// Default instance.
		/// </summary>
		[NotNull]
		public static EasyDAClientTimeouts Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
				return default;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyDAClientTimeouts"/> class.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public EasyDAClientTimeouts()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyDAClientTimeouts"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyDAClientTimeouts([NotNull] EasyDAClientTimeouts timeouts)
		{
			// The source must exist before its values are read; CopyTo then pushes them through
			// this instance's setters, which revalidate each value and skip any that already equal
			// the default.
			ContractUtils.RequiresNotNull(timeouts, nameof(timeouts));
			timeouts.CopyTo(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyDAClientTimeouts"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected EasyDAClientTimeouts(
			[NotNull] SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
			// Assigns the fields directly rather than through the setters, so no PropertyChanged
			// event fires while the object is being deserialized; the keys read here are the same
			// property names GetObjectData writes.
			ContractUtils.RequiresNotNull(info, nameof(info));
			_browseAccessPaths = info.GetInt32(nameof(BrowseAccessPaths));
			_browseNodes = info.GetInt32(nameof(BrowseNodes));
			_browseProperties = info.GetInt32(nameof(BrowseProperties));
			_browseServers = info.GetInt32(nameof(BrowseServers));
			_getProperty = info.GetInt32(nameof(GetProperty));
			_readItem = info.GetInt32(nameof(ReadItem));
			_writeItem = info.GetInt32(nameof(WriteItem));
		}

		/// <summary>
		/// Value equality: identical references (including both null) are equal, exactly one null
		/// is unequal, and otherwise the seven timeouts are compared through Equals.
		/// </summary>
		public static bool operator ==(
			[CanBeNull] EasyDAClientTimeouts clientTimeouts1,
			[CanBeNull] EasyDAClientTimeouts clientTimeouts2)
		{
			// The casts to object on the null test below stop this check from calling the
			// overloaded operator again and recursing.
			if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
				return true;
			// ReSharper disable once ConvertIfStatementToReturnStatement
			// ReSharper disable once PossibleNullReferenceException
			if (((object)clientTimeouts1 == null) || ((object)clientTimeouts2 == null))
				return false;
			return clientTimeouts1.Equals(clientTimeouts2);
		}

		/// <summary>
		/// Defined as the negation of the overloaded ==, so both operators always agree, including
		/// on null operands.
		/// </summary>
		public static bool operator !=(
			[CanBeNull] EasyDAClientTimeouts clientTimeouts1,
			[CanBeNull] EasyDAClientTimeouts clientTimeouts2)
		{
			// ReSharper disable once ConvertIfStatementToReturnStatement
			if (clientTimeouts1 == clientTimeouts2)
				return false;
			return true;
		}

		/// <summary>
		/// The ValidValue and InvalidValue attributes list sample inputs matching the setter rule:
		/// 0 through int.MaxValue are accepted, while -1 and int.MinValue must throw
		/// ArgumentOutOfRangeException. The same pattern repeats on every timeout property below.
		/// </summary>
		[DataMember]
		[DefaultValue(DefaultBrowseAccessPaths)]
		[Description("Browse access paths timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int BrowseAccessPaths
		{
			get { return _browseAccessPaths; }
			set
			{
				// Zero is allowed and only negative numbers are rejected; for example, setting -1
				// throws and leaves the stored value unchanged.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _browseAccessPaths)
					return;
				// Storing the value only after the equality check means that assigning the current
				// value again, such as 60000 onto a default instance, raises no PropertyChanged
				// event.
				_browseAccessPaths = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultBrowseNodes)]
		[Description("Browse nodes timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int BrowseNodes
		{
			get { return _browseNodes; }
			set
			{
				// Same rule as every timeout property: negative values throw, and an unchanged
				// value returns early without notifying.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _browseNodes)
					return;
				_browseNodes = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultBrowseProperties)]
		[Description("Browse properties timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int BrowseProperties
		{
			get { return _browseProperties; }
			set
			{
				// Zero passes this check; only values below zero throw, and the stored field is
				// left untouched.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _browseProperties)
					return;
				_browseProperties = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultBrowseServers)]
		[Description("Browse servers timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int BrowseServers
		{
			get { return _browseServers; }
			set
			{
				// Rejects negatives before the comparison, so an invalid value never reaches the
				// field or raises an event.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _browseServers)
					return;
				_browseServers = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultGetProperty)]
		[Description("Get property timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int GetProperty
		{
			get { return _getProperty; }
			set
			{
				// Same non-negative rule; the early return below keeps repeated assignments of one
				// value from raising duplicate notifications.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _getProperty)
					return;
				_getProperty = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultReadItem)]
		[Description("Read item timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int ReadItem
		{
			get { return _readItem; }
			set
			{
				// Negative read timeouts are rejected here; zero and every positive int up to
				// int.MaxValue are accepted.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _readItem)
					return;
				_readItem = value;
				OnPropertyChanged();
			}
		}

		[DataMember]
		[DefaultValue(DefaultWriteItem)]
		[Description("Write item timeout. Number of milliseconds.")]
		[Editor(Globals.ReferencesPrefix + "BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, " + Globals.AssemblyVersion.FullName, typeof(UITypeEditor))]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		public int WriteItem
		{
			get { return _writeItem; }
			set
			{
				// Last of the seven identical setters; OnPropertyChanged picks up "WriteItem" as
				// the property name through CallerMemberName.
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), value, null);
				// ReSharper disable once RedundantCheckBeforeAssignment
				if (value == _writeItem)
					return;
				_writeItem = value;
				OnPropertyChanged();
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void CopyTo([NotNull] EasyDAClientTimeouts target)
		{
			// Copies through the target's public setters rather than its fields, so the target
			// validates each value and notifies its own subscribers, but only for the timeouts
			// that differ.
			ContractUtils.RequiresNotNull(target, nameof(target));
			target.BrowseAccessPaths = BrowseAccessPaths;
			target.BrowseNodes = BrowseNodes;
			target.BrowseProperties = BrowseProperties;
			target.BrowseServers = BrowseServers;
			target.GetProperty = GetProperty;
			target.ReadItem = ReadItem;
			target.WriteItem = WriteItem;
		}

		#region System.Object members

		public override bool Equals(object obj)
		{
			// Requires the exact same runtime type, so an instance of a derived class never equals
			// a plain EasyDAClientTimeouts, even when all seven values match.
			if ((obj == null) || (GetType() != obj.GetType()))
				return false;
			var clientTimeouts = (EasyDAClientTimeouts)obj;
			return Equals(clientTimeouts);
		}

		public override int GetHashCode()
		{
			// XORs the seven values, since an int's hash code is the int itself. Equal values
			// cancel in pairs: with all seven at 60000, six cancel and the result is 60000.
			// Instances that are equal under Equals therefore always produce equal hashes.
			int result = 0;
			result = result ^ BrowseAccessPaths.GetHashCode();
			result = result ^ BrowseNodes.GetHashCode();
			result = result ^ BrowseProperties.GetHashCode();
			result = result ^ BrowseServers.GetHashCode();
			result = result ^ GetProperty.GetHashCode();
			result = result ^ ReadItem.GetHashCode();
			result = result ^ WriteItem.GetHashCode();
			return result;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// The public ICloneable entry point, forwarding to the private strongly typed Clone.
		/// </summary>
		object System.ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		#region _EasyDAClientTimeouts Members

		string _EasyDAClientTimeouts.DisplayString
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default;
			}
		}

		string _EasyDAClientTimeouts.StandardName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default;
			}

			// Forwards the assignment to the base class's _Parameters implementation of
			// StandardName, so this class keeps no separate copy of the value.
			set { ((_Parameters)this).StandardName = value; }
		}

		#endregion

		/// <summary>
		/// Determines verbatim equality with the parameter.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] EasyDAClientTimeouts other)
		{
			// Compares all seven timeouts with &&, so the first mismatch ends the comparison;
			// callers must pass a non-null instance, which Equals(object) and == already ensure.
			ContractUtils.RequiresNotNull(other, nameof(other));
			bool result = ((BrowseAccessPaths == other.BrowseAccessPaths)
				&& (BrowseNodes == other.BrowseNodes)
				&& (BrowseProperties == other.BrowseProperties)
				&& (BrowseServers == other.BrowseServers)
				&& (GetProperty == other.GetProperty)
				&& (ReadItem == other.ReadItem)
				&& (WriteItem == other.WriteItem))
				;
			return result;
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context)
		{
			// The base class writes its own data first, then the seven timeouts are added under
			// their property names, the same keys the serialization constructor reads back.
			NoContract.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			info.AddValue(nameof(BrowseAccessPaths), BrowseAccessPaths);
			info.AddValue(nameof(BrowseNodes), BrowseNodes);
			info.AddValue(nameof(BrowseProperties), BrowseProperties);
			info.AddValue(nameof(BrowseServers), BrowseServers);
			info.AddValue(nameof(GetProperty), GetProperty);
			info.AddValue(nameof(ReadItem), ReadItem);
			info.AddValue(nameof(WriteItem), WriteItem);
		}

		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		protected virtual void OnPropertyChanged(
			[CanBeNull][CallerMemberName] string propertyName = null)
		{
			// Copying the delegate to a local means a subscriber removed on another thread between
			// the null check and the call cannot cause a null reference.
			PropertyChangedEventHandler handler = PropertyChanged;
			// ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
			if (handler != null)
			{
				// propertyName is filled in by CallerMemberName when a property setter calls this
				// method, so each event names the timeout that changed.
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Reads the base element content first and then the timeouts in the same order
			// WriteXmlElement writes them; each value is supplied together with its Default
			// constant.
			NoContract.RequiresNotNull(reader, nameof(reader));
			base.ReadXmlElement(reader);
			// Assigning through the public setters means XML values are range-checked like any
			// other input and raise PropertyChanged when they differ from the current value.
			BrowseAccessPaths = reader.ReadElementContentAsIntWithDefault(nameof(BrowseAccessPaths), XmlNs, DefaultBrowseAccessPaths);
			BrowseNodes = reader.ReadElementContentAsIntWithDefault(nameof(BrowseNodes), XmlNs, DefaultBrowseNodes);
			BrowseProperties = reader.ReadElementContentAsIntWithDefault(nameof(BrowseProperties), XmlNs, DefaultBrowseProperties);
			BrowseServers = reader.ReadElementContentAsIntWithDefault(nameof(BrowseServers), XmlNs, DefaultBrowseServers);
			GetProperty = reader.ReadElementContentAsIntWithDefault(nameof(GetProperty), XmlNs, DefaultGetProperty);
			ReadItem = reader.ReadElementContentAsIntWithDefault(nameof(ReadItem), XmlNs, DefaultReadItem);
			WriteItem = reader.ReadElementContentAsIntWithDefault(nameof(WriteItem), XmlNs, DefaultWriteItem);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// The base content is written first so the element order mirrors ReadXmlElement; each
			// timeout is written with its Default constant alongside its current value.
			NoContract.RequiresNotNull(writer, nameof(writer));
			base.WriteXmlElement(writer);
			writer.WriteElementStringAsIntWithDefault(nameof(BrowseAccessPaths), XmlNs, BrowseAccessPaths, DefaultBrowseAccessPaths);
			writer.WriteElementStringAsIntWithDefault(nameof(BrowseNodes), XmlNs, BrowseNodes, DefaultBrowseNodes);
			writer.WriteElementStringAsIntWithDefault(nameof(BrowseProperties), XmlNs, BrowseProperties, DefaultBrowseProperties);
			writer.WriteElementStringAsIntWithDefault(nameof(BrowseServers), XmlNs, BrowseServers, DefaultBrowseServers);
			writer.WriteElementStringAsIntWithDefault(nameof(GetProperty), XmlNs, GetProperty, DefaultGetProperty);
			writer.WriteElementStringAsIntWithDefault(nameof(ReadItem), XmlNs, ReadItem, DefaultReadItem);
			writer.WriteElementStringAsIntWithDefault(nameof(WriteItem), XmlNs, WriteItem, DefaultWriteItem);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default;
			}
		}

		[NotNull]
		private new EasyDAClientTimeouts Clone()
		{
			ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
			return default;
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Code Contracts invariants restating the rule every setter enforces: no timeout field
			// may ever be negative.
			Contract.Invariant(_browseAccessPaths >= 0);
			Contract.Invariant(_browseNodes >= 0);
			Contract.Invariant(_browseProperties >= 0);
			Contract.Invariant(_browseServers >= 0);
			Contract.Invariant(_getProperty >= 0);
			Contract.Invariant(_readItem >= 0);
			Contract.Invariant(_writeItem >= 0);
		}

		/// <summary>
		/// The field behind this event is marked NonSerialized, so subscribers are not written by
		/// GetObjectData and a deserialized instance starts with none.
		/// </summary>
		[Description("Occurs when a property value changes.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Exposes the runtime type through the COM interface by returning the result of the
		/// ordinary GetType call.
		/// </summary>
		Type _EasyDAClientTimeouts.GetType()
		{
			return GetType();
		}
	}
}

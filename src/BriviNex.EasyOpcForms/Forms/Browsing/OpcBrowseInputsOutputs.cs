/*
 * Holds the state passed into and back out of a browsing dialog: one current node descriptor and a
 * collection of selected node descriptors. Every constructor funnels into the two-argument one,
 * and it assigns both values through the property setters. The setters move a PropertyChanged or
 * CollectionChanged handler onto each new value, so both replacing a value and editing it inside
 * raise CurrentNodeDescriptorChanged or SelectionDescriptorsChanged. Equality and hashing compare
 * the two values by content, Clone builds a deep copy, and binary and XML serialization write and
 * read both values under matching names and in the same order.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using Contract = System.Diagnostics.Contracts.Contract;
using ContractInvariantMethod = System.Diagnostics.Contracts.ContractInvariantMethodAttribute;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.Forms.Browsing
{
	/// <summary>
	/// Contains inputs/outputs to/from OPC "Classic" user browsing.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (ComTypes._OpcBrowseInputsOutputs))]
	[Guid("01e2d03d-86a8-41f1-b648-4e2d0b774a02")]
	[Description("Contains inputs/outputs to/from OPC \"Classic\" user browsing.")]
	[GeneratedTestCategory("OpcClassic")]
	[TypeConverter(typeof (ExpandableObjectConverter))]
	[Designable]
	[Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseInputsOutputsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof (OpcBrowseInputsOutputs))]
	[KnownType(typeof (OpcBrowseNodeDescriptor))]
	[KnownType(typeof (OpcBrowseNodeDescriptorCollection))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public sealed class OpcBrowseInputsOutputs : Info, ComTypes._OpcBrowseInputsOutputs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseInputsOutputs()
			: this(DefaultCurrentNodeDescriptor)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="browseInputsOutputs">Source instance to copy the properties from.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OpcBrowseInputsOutputs([NotNull] OpcBrowseInputsOutputs browseInputsOutputs)
			: this(
				new OpcBrowseNodeDescriptor(browseInputsOutputs.CurrentNodeDescriptor),
				browseInputsOutputs.SelectionDescriptors)
		{
			// Unlike DeepClone, this copies only the current descriptor through its copy
			// constructor; the selected descriptors are handed to the collection constructor as
			// they are, not through the descriptor copy constructor.
			ContractUtils.RequiresNotNull(browseInputsOutputs, "browseInputsOutputs");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="currentNodeDescriptor">Contain information necessary to identify
		/// the current node.</param>
		public OpcBrowseInputsOutputs([NotNull] OpcBrowseNodeDescriptor currentNodeDescriptor)
			: this(currentNodeDescriptor, Enumerable.Empty<OpcBrowseNodeDescriptor>())
		{
			// Starts with an empty selection. The given descriptor is stored by reference, so
			// later edits to it by the caller raise CurrentNodeDescriptorChanged on this instance.
			ContractUtils.RequiresNotNull(currentNodeDescriptor, "currentNodeDescriptor");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="currentNodeDescriptor">Contain information necessary to identify the current node.</param>
		/// <param name="selectionDescriptors">Contain information that identifies the selected nodes
		/// (for multi-select mode).</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseInputsOutputs(
			[NotNull] OpcBrowseNodeDescriptor currentNodeDescriptor,
			[NotNull] IEnumerable<OpcBrowseNodeDescriptor
							>
				selectionDescriptors)
		{
			// Both arguments are checked before either setter runs. During construction no handler
			// can be subscribed yet, so the change events the setters raise here reach nobody.
			ContractUtils.RequiresNotNull(currentNodeDescriptor, "currentNodeDescriptor");
			ContractUtils.RequiresNotNull(selectionDescriptors, "selectionDescriptors");

			// Both go through the property setters, which hook up the change notifications. The
			// selection is copied into a collection owned by this instance.
			this.CurrentNodeDescriptor = currentNodeDescriptor;
			this.SelectionDescriptors = new OpcBrowseNodeDescriptorCollection(selectionDescriptors);
		}

		/// <summary>SerializationInfo based constructor.</summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		OpcBrowseInputsOutputs([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Runs after base(info, context) has restored the base state, so only the two entries
			// keyed "CurrentNodeDescriptor" and "SelectionDescriptors" are read here.
			ContractUtils.RequiresNotNull(info, "info");

			// Reads back the entries GetObjectData stores, through the setters so that the change
			// notifications are hooked up again.
			this.CurrentNodeDescriptor = (OpcBrowseNodeDescriptor) info.GetValue(
				"CurrentNodeDescriptor", typeof (OpcBrowseNodeDescriptor));
			this.SelectionDescriptors = (OpcBrowseNodeDescriptorCollection) info.GetValue(
				"SelectionDescriptors", typeof (OpcBrowseNodeDescriptorCollection));
		}

		/// <summary>Default instance (with all properties having their default values).</summary>
		[NotNull]
		public static OpcBrowseInputsOutputs Default
		{
			get
			{
				// Each access builds a new instance, so a caller can change the returned object
				// without affecting anyone else who reads Default.
				ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
				return new OpcBrowseInputsOutputs();
			}
		}

		/// <summary>Default instance of CurrentNodeDescriptor property.</summary>
		[NotNull]
		public static OpcBrowseNodeDescriptor DefaultCurrentNodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();
				// Returns a fresh instance on every call. ShouldSerializeCurrentNodeDescriptor
				// compares against it with !=, so that comparison can return false only if
				// OpcBrowseNodeDescriptor's == compares by value.
				return new OpcBrowseNodeDescriptor();
			}
		}

		/// <summary>Operator ==</summary>
		public static bool operator ==(
			[CanBeNull] OpcBrowseInputsOutputs left, [CanBeNull] OpcBrowseInputsOutputs right)
		{
			// object.Equals returns true for two nulls and false when only one side is null.
			// Otherwise it calls the Equals(object) override, so == compares content, not
			// references.
			return object.Equals(left, right);
		}

		/// <summary>Operator !=</summary>
		public static bool operator !=(
			[CanBeNull] OpcBrowseInputsOutputs left, [CanBeNull] OpcBrowseInputsOutputs right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Contain information necessary to identify the current node.
		/// </summary>
		[DataMember]
		[Description("Contain information necessary to identify the current node.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string) null, typeof (ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof (OpcBrowseNodeDescriptor))]
		public OpcBrowseNodeDescriptor CurrentNodeDescriptor
		{
			get { return this._currentNodeDescriptor; }

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Uses OpcBrowseNodeDescriptor's == operator. When that reports equality, nothing
				// is replaced, the handler stays on the old instance and no event is raised.
				if (value == this._currentNodeDescriptor)
					return;

				// The field is still null on the first assignment from a constructor. The handler
				// is removed from the outgoing descriptor so that later edits to it no longer
				// raise events here.
				if (this._currentNodeDescriptor != null)
					this._currentNodeDescriptor.PropertyChanged -= CurrentNodeDescriptorOnPropertyChanged;
				this._currentNodeDescriptor = value;
				this._currentNodeDescriptor.PropertyChanged += CurrentNodeDescriptorOnPropertyChanged;
				// Raised after the field and handler are updated, so subscribers that read
				// CurrentNodeDescriptor see the new descriptor.
				OnCurrentNodeDescriptorChanged();
			}
		}

		/// <summary>
		/// Contain information that identifies the selected nodes (for multi-select mode).
		/// </summary>
		[DataMember]
		[Description("Contain information that identifies the selected nodes (for multi-select mode).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string) null, typeof (ArgumentNullException))]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public OpcBrowseNodeDescriptorCollection SelectionDescriptors
		{
			get { return this._selectionDescriptors; }
			// The setter is private, so outside code can change the selection only by editing the
			// collection. Those edits reach SelectionDescriptorsChanged through the collection
			// handler.
			private set
			{
				ContractUtils.RequiresNotNull(value, "value");

				// Compares by reference, unlike the current-node setter. A different collection
				// holding the same elements is still swapped in and raises the event.
				if (ReferenceEquals(value, this._selectionDescriptors))
					return;
				// Moves the collection-changed handler from the old collection to the new one, so
				// edits inside the collection are reported like a replacement of it.
				if (this._selectionDescriptors != null)
					this._selectionDescriptors.CollectionChanged -= SelectionDescriptorsOnCollectionChanged;
				this._selectionDescriptors = value;
				this._selectionDescriptors.CollectionChanged += SelectionDescriptorsOnCollectionChanged;
				OnSelectionDescriptorsChanged();
			}
		}

		/// <summary>Determines whether the current instance is equal to a different object.</summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The class is sealed, so this check accepts only OpcBrowseInputsOutputs itself before
			// the cast to the private overload.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((OpcBrowseInputsOutputs) obj);
		}

		/// <summary>Gets hash code of the current instance.</summary>
		public override int GetHashCode()
		{
			// Mixes the two parts as current-descriptor hash times 397, XOR the element hash of
			// the selection. For example, hashes 2 and 5 give (2*397)^5 = 794^5 = 799. The hash
			// follows the mutable content, so it changes whenever either part is edited.
			int hashCode = this.CurrentNodeDescriptor.GetHashCode();
			hashCode = (hashCode*397) ^ (this.SelectionDescriptors.HashCodeOfElements());
			return hashCode;
		}

		/// <summary>Occurs when the current node descriptor has changed.</summary>
		[field: NonSerialized]
		[Description("Occurs when the current node descriptor has changed.")]
		public event EventHandler CurrentNodeDescriptorChanged;

		/// <summary>Occurs when the selected set descriptors has changed.</summary>
		[field: NonSerialized]
		[Description("Occurs when the selected set descriptors has changed.")]
		public event EventHandler SelectionDescriptorsChanged;

		/// <summary>Returns a cloned copy of the current instance.</summary>
		public override object Clone()
		{
			// Returns a new object graph. Subscribers of the two events are not carried over to
			// the clone.
			return DeepClone();
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data goes first, then the two entries under the same keys the serialization
			// constructor reads.
			NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			info.AddValue("CurrentNodeDescriptor", this.CurrentNodeDescriptor);
			info.AddValue("SelectionDescriptors", this.SelectionDescriptors);
		}

		string ComTypes._OpcBrowseInputsOutputs.DisplayString
		{
			// COM clients get the same text as ToString.
			get { return ToString(); }
		}

		/// <summary>
		/// Reads the XML element from the XML representation.
		/// </summary>
		/// <param name="reader">The XmlReader stream from which the XML element is deserialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// Reads the base element first, then the two values in the same order WriteXmlElement
			// writes them. Assigning through the setters moves the handlers and raises both change
			// events for existing subscribers.
			base.ReadXmlElement(reader);
			this.CurrentNodeDescriptor =
				reader.DeserializeNotNull<OpcBrowseNodeDescriptor>
					("CurrentNodeDescriptor", XmlNs);
			this.SelectionDescriptors =
				reader.DeserializeNotNull<OpcBrowseNodeDescriptorCollection>("SelectionDescriptors", XmlNs);
		}

		/// <summary>
		/// Writes the XML element to the XML representation.
		/// </summary>
		/// <param name="writer">The XmlWriter stream to which the XML element is serialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			base.WriteXmlElement(writer);
			writer.Serialize("CurrentNodeDescriptor", XmlNs, this.CurrentNodeDescriptor);
			writer.Serialize("SelectionDescriptors", XmlNs, this.SelectionDescriptors);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// The same namespace is used for both reading and writing, so the element names
				// written and expected always match.
				return this.DataContractStaticNamespace();
			}
		}

		[NotNull]
		private OpcBrowseInputsOutputs DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
			// Every selected descriptor is copied through the descriptor copy constructor, as is
			// the current one. The clone therefore shares no descriptor objects with this
			// instance, and the constructor wraps the copies in a new collection.
			return new OpcBrowseInputsOutputs(
				new OpcBrowseNodeDescriptor(this.CurrentNodeDescriptor),
				this._selectionDescriptors.Select(descriptor => new OpcBrowseNodeDescriptor(descriptor))
				);
		}

		private void CurrentNodeDescriptorOnPropertyChanged(
			[NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Which property changed is ignored; any property change on the current descriptor
			// raises the same plain event.
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");

			// An edit inside the current descriptor counts as a change of the current node.
			OnCurrentNodeDescriptorChanged();
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private bool Equals([NotNull] OpcBrowseInputsOutputs other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			// Short-circuits, so the selections are compared only when the current descriptors are
			// equal. SequenceEqual depends on order: selections [A, B] and [B, A] make two
			// instances unequal.
			bool result = true;
			result = result && Equals(this.CurrentNodeDescriptor, other.CurrentNodeDescriptor);
			result = result && this.SelectionDescriptors.SequenceEqual(other.SelectionDescriptors);
			return result;
		}

		// ReSharper disable once UnusedMember.Local
		[ContractInvariantMethod, UsedImplicitly]
		void ObjectInvariant()
		{
			// Holds after every constructor, because each one assigns both fields through the
			// setters before returning.
			Contract.Invariant((object) this._currentNodeDescriptor != null);
			Contract.Invariant((object) this._selectionDescriptors != null);
		}

		private void OnCurrentNodeDescriptorChanged()
		{
			// With no subscribers nothing happens. Otherwise subscribers get this instance as
			// sender and empty EventArgs.
			if (this.CurrentNodeDescriptorChanged != null)
				this.CurrentNodeDescriptorChanged(this, new EventArgs());
		}

		private void OnSelectionDescriptorsChanged()
		{
			if (this.SelectionDescriptorsChanged != null)
				this.SelectionDescriptorsChanged(this, new EventArgs());
		}

		// Matched by name under the ComponentModel Reset/ShouldSerialize convention. It assigns a
		// fresh default through the setter, so the change event fires when the setter sees a
		// difference.
		private void ResetCurrentNodeDescriptor()
		{
			this.CurrentNodeDescriptor = DefaultCurrentNodeDescriptor;
		}

		private bool ShouldSerializeCurrentNodeDescriptor()
		{
			// For the designer, true means the current descriptor differs from a fresh default and
			// has to be written out.
			return (this.CurrentNodeDescriptor != DefaultCurrentNodeDescriptor);
		}

		private void ResetSelectionDescriptors()
		{
			// Clears the existing collection instead of replacing it, so the collection keeps its
			// handler and stays the same object.
			this.SelectionDescriptors.Clear();
		}

		private bool ShouldSerializeSelectionDescriptors()
		{
			// An empty selection counts as the default and is not written by the designer.
			return (this.SelectionDescriptors.Count != 0);
		}

		private void SelectionDescriptorsOnCollectionChanged(
			[NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			// The event arguments are ignored: every kind of collection change raises the same
			// plain SelectionDescriptorsChanged.
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");

			// Adding, removing or replacing a selected descriptor counts as a change of the
			// selection.
			OnSelectionDescriptorsChanged();
		}

		// Set only through the CurrentNodeDescriptor setter, which keeps the PropertyChanged
		// handler attached to whatever instance this field holds.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private OpcBrowseNodeDescriptor _currentNodeDescriptor;

		// Set only through the private SelectionDescriptors setter, which keeps the
		// CollectionChanged handler attached to the collection held here.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private OpcBrowseNodeDescriptorCollection _selectionDescriptors;

		Type ComTypes._OpcBrowseInputsOutputs.GetType()
		{
			// Gives COM clients the runtime type from object.GetType.
			return GetType();
		}
	}
}

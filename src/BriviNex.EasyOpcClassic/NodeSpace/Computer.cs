using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace;
using BriviNex.EasyOpc.DataAccess.NodeSpace;

namespace BriviNex.EasyOpc.NodeSpace
{
	/// <summary>
	/// An OPC-enabled computer.
	/// </summary>
	[InheritTesters(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[DisplayName("OPC Computer")]
	[Designable]
	[ToolboxItem(false)]
	[System.Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Computer : Widget
	{
		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Computer()
		{
			// Every constructor must call Construct first, so that the three collections are
			// non-null before anything reads or fills them.
			this.Construct();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <remarks>
		/// Deep-copies all properties and all child collections.
		/// </remarks>
		public Computer([NotNull] Computer computer)
			: base(Always.PassThroughNonNull(computer, nameof(computer)))
		{
			// Construct supplies fresh empty collections, so the copy never shares a collection
			// instance with the source.
			this.Construct();

			// Copy AEServerComponentDictionary collection:
			foreach (KeyValuePair<Guid, AEServerComponent> keyValuePair in computer.AEServerComponentDictionary)
			{
				// Each value is rebuilt through its own copy constructor, so later edits to the
				// copy's components do not reach the source's components.
				AEServerComponent item = keyValuePair.Value;
				// The Guid key is reused as it stands, so the copy keeps the source's
				// key-to-component pairing. The target starts empty, so Add cannot hit a duplicate
				// key.
				this.AEServerComponentDictionary.Add(
					keyValuePair.Key, new AEServerComponent(item));
			}

			// Copy DAServerComponentDictionary collection:
			foreach (KeyValuePair<Guid, DAServerComponent> keyValuePair in computer.DAServerComponentDictionary)
			{
				// Same rule as for the A&E dictionary: the key is kept and the value is copied
				// through its copy constructor.
				DAServerComponent item = keyValuePair.Value;
				this.DAServerComponentDictionary.Add(
					keyValuePair.Key, new DAServerComponent(item));
			}

			// Copy ServerElements collection:
			foreach (ServerElement item in computer.ServerElements)
			{
				// The copied elements are added in enumeration order, so the copy keeps the
				// source's element order.
				this.ServerElements.Add(new ServerElement(item));
			}
		}

		/// <summary>
		/// Constructor that takes other container.
		/// </summary>
		public Computer([NotNull] System.ComponentModel.IContainer container)
		{
			// The null check runs before Construct, so a null container fails before any state is
			// set up.
			Always.RequiresNotNull(container, nameof(container));

			this.Construct();
			// Registration with the container comes last, so the container only ever receives a
			// fully constructed instance.
			container.Add(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The OPC-A&E components available on this computer.
		/// </summary>
		[Description("The OPC-A&E components available on this computer.")]
		[DisplayName("OPC-A&E Component Dictionary")]
		[ElementsNotNull]
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotNull]
		public Dictionary<Guid, AEServerComponent> AEServerComponentDictionary
		{
			[Pure]
			get { return this._aeServerComponentDictionary; }
			// The setter is private and used only by Construct, and the check rejects a null
			// dictionary or null elements.
			private set { this._aeServerComponentDictionary = Check.PassThroughAllNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// The OPC-DA components available on this computer.
		/// </summary>
		[Description("The OPC-DA components available on this computer.")]
		[DisplayName("OPC-DA Component Dictionary")]
		[ElementsNotNull]
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotNull]
		public Dictionary<Guid, DAServerComponent> DAServerComponentDictionary
		{
			[Pure]
			get { return this._daServerComponentDictionary; }
			private set { this._daServerComponentDictionary = Check.PassThroughAllNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// Information about the OPC servers exposed by this computer.
		/// </summary>
		[Description("Information about the OPC servers exposed by this computer.")]
		[DisplayName("Server Elements")]
		[ElementsNotNull]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotNull]
		public ServerElementCollection ServerElements
		{
			[Pure]
			get { return this._serverElements; }
			private set { this._serverElements = Check.PassThroughAllNonNull(value, nameof(value)); }
		}

		#endregion

		#region Overrides

		#region Object

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			// Clone goes through the copy constructor, so the result is a deep copy rather than a
			// memberwise copy.
			return this.DeepClone();
		}

		#endregion
		#endregion

		#region Construction

		/// <summary>
		/// Helper method called at every constructor.
		/// </summary>
		private void Construct()
		{
			// These are the initial empty states that the Reset methods return to and that the
			// ShouldSerialize methods compare against.
			this.AEServerComponentDictionary = [];
			this.DAServerComponentDictionary = [];
			this.ServerElements = [];
		}

		#endregion

		#region Internal implementation

		[NotNull]
		private Computer DeepClone()
		{
			return new Computer(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Resets <see cref="ServerElements"/> to its initial state.
		/// </summary>
		/// <seealso cref="ShouldSerializeServerElements"/>
		/// <seealso cref="System.ComponentModel.PropertyDescriptor.CanResetValue"/>
		private void ResetServerElements()
		{
			// The collection is cleared in place, not replaced, so references others hold to it
			// stay valid.
			this.ServerElements.Clear();
		}

		/// <summary>
		/// Determines if <see cref="ServerElements"/> is to be serialized.
		/// </summary>
		/// <returns>Boolean value that indicates if <see cref="ServerElements"/> has to be serialized.</returns>
		/// <seealso cref="ResetServerElements"/>
		private bool ShouldSerializeServerElements()
		{
			// An empty collection equals the initial state, so it is left out of designer
			// serialization.
			return this.ServerElements.Count != 0;
		}

		/// <summary>
		/// Resets <see cref="AEServerComponentDictionary"/> to its initial state.
		/// </summary>
		/// <seealso cref="ShouldSerializeAEServerComponentDictionary"/>
		/// <seealso cref="System.ComponentModel.PropertyDescriptor.CanResetValue"/>
		private void ResetAEServerComponentDictionary()
		{
			this.AEServerComponentDictionary.Clear();
		}

		/// <summary>
		/// Determines if <see cref="AEServerComponentDictionary"/> is to be serialized.
		/// </summary>
		/// <returns>Boolean value that indicates if <see cref="AEServerComponentDictionary"/> has to be serialized.</returns>
		/// <seealso cref="ResetAEServerComponentDictionary"/>
		private bool ShouldSerializeAEServerComponentDictionary()
		{
			return this.AEServerComponentDictionary.Count != 0;
		}

		/// <summary>
		/// Resets <see cref="DAServerComponentDictionary"/> to its initial state.
		/// </summary>
		/// <seealso cref="ShouldSerializeDAServerComponentDictionary"/>
		/// <seealso cref="System.ComponentModel.PropertyDescriptor.CanResetValue"/>
		private void ResetDAServerComponentDictionary()
		{
			this.DAServerComponentDictionary.Clear();
		}

		/// <summary>
		/// Determines if <see cref="DAServerComponentDictionary"/> is to be serialized.
		/// </summary>
		/// <returns>Boolean value that indicates if <see cref="DAServerComponentDictionary"/> has to be serialized.</returns>
		/// <seealso cref="ResetDAServerComponentDictionary"/>
		private bool ShouldSerializeDAServerComponentDictionary()
		{
			return this.DAServerComponentDictionary.Count != 0;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ElementsNotNull]
		[NotNull]
		private ServerElementCollection _serverElements;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ElementsNotNull]
		[NotNull]
		private Dictionary<Guid, DAServerComponent> _daServerComponentDictionary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ElementsNotNull]
		[NotNull]
		private Dictionary<Guid, AEServerComponent> _aeServerComponentDictionary;

		#endregion
	}
}

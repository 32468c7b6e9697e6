using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
	/// <summary>
	/// Component that provides OPC Data Access service implementation - on the server side.
	/// </summary>

	[Serializable]
	[ComVisible(false)]
	[ToolboxItem(false)]
	[Designable]
	[DisplayName("OPC-DA Server Component")]
	[InheritTesters(false)]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TestOption("UnequalTest", false)]
	public class DAServerComponent : Widget, IValueEquatable
	{
		#region Attributes

		/// <summary>
		/// Back-end of the component.
		/// </summary>
		[CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IDAComponentBackEnd _componentBackEnd;

		/// <summary>
		/// True after Dispose() has been called.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Root of the OPC node tree.
		/// </summary>
		[NotNull]
		private DAServerBranch _root;

		#endregion

		#region Construction

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerComponent"/> class. Default constructor.
		/// </summary>
		public DAServerComponent() : base()
		{
			// Construct must run in every constructor so the non-null root exists before anything
			// reads Nodes or Root.
			Construct();
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerComponent"/> class. Copy constructor.
		/// </summary>
		/// <param name="serverComponent">Component to be copied.</param>
		public DAServerComponent([NotNull] DAServerComponent serverComponent) : base(Always.PassThroughNonNull(serverComponent, "serverComponent"))
		{
			// Construct first builds a fresh root, which is then replaced by a clone of the
			// source's root.
			Construct();
			// The back-end is owned by the source and is not shared, so the copy starts without
			// one (the field is left null).
			// The root is cloned so that editing nodes in the copy does not alter the source's
			// tree.
			this._root = serverComponent.Root.TypedClone();
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerComponent"/> class. Designer support constructor.
		/// </summary>
		/// <param name="container">Container to which to add this.</param>
		public DAServerComponent([NotNull] IContainer container)
		{
			// Checked before Construct so a null container fails without building a root.
			Always.RequiresNotNull(container, "container");

			Construct();
			// Added last so the container only ever receives a fully built component.
			container.Add(this);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The OPC-DA component back-end serving this component.
		/// </summary>
		[Browsable(false)]
		[CanBeNull]
		[DefaultValue(null)]
		[Description("The OPC-DA component back-end serving this component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		public IDAComponentBackEnd ComponentBackEnd
		{
			get { return this._componentBackEnd; }
			set
			{
				// The old value is kept so the change handler can dispose it and rewire the root.
				IDAComponentBackEnd oldValue = this._componentBackEnd;
				this._componentBackEnd = value;
				// Assigning the same back-end again is a no-op; otherwise the handler would
				// dispose the back-end still in use.
				if (!ReferenceEquals(this._componentBackEnd, oldValue))
				{
					OnComponentBackEndChange(oldValue);
				}
			}
		}

		/// <summary>
		/// The OPC-DA address space nodes, starting from the root level.
		/// </summary>
		[Description("The OPC-DA address space nodes, starting from the root level.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DisplayName("Nodes")]
		[Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DANodeCollectionEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
			"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[ElementsNotNull, NotNull]
		public BriviNex.BaseLib.NodeSpace.NodeCollection Nodes
		{
			// Nodes is a view onto the root's collection; the designer serializes its content, not
			// the hidden Root property.
			get { return Root.Nodes; }
		}

		/// <summary>
		/// Root of the OPC node tree.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotNull]
		public DAServerBranch Root
		{
			[Pure]
			get { return this._root; }
			// Only Construct assigns the root, and null is rejected so Root stays non-null.
			[param: NotNull]
			private set { this._root = Check.PassThroughNonNull(value, "value"); }
		}

		#endregion

		#region Overridables

		/// <summary>
		/// Create a copy of this object (polymorphically).
		/// </summary>
		public override object Clone()
		{
			// Calls the copy constructor, so clones start without a back-end and get their own
			// root tree.
			return DeepClone();
		}

		#endregion

		#region IValueEquatable Implementation (and related)

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance of a (possibly) different type.
		/// </summary>
		/// <param name="other">Another instance of a (possibly) different type to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		public bool ValueEquals(object other)
		{
			// Null and foreign types are screened here so the typed overload only sees a
			// same-typed, non-null instance.
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			if (other.GetType() != this.GetType()) return false;
			return ValueEquals((DAServerComponent) other);
		}

		/// <summary>
		/// Releases the unmanaged resources, and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// ReSharper disable once InvertIf
			if (!this._disposed)
			{
				// Release the back-end first
				this.ComponentBackEnd = null;

				// The flag is set after the back-end is released; a second Dispose skips that
				// release but still reaches base.Dispose.
				this._disposed = true;
			}
			// Runs on every call, including repeated ones, so the base class sees each call.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the root object of this component.
		/// </summary>
		[NotNull]
		protected virtual DAServerRoot CreateRoot()
		{
			// Override point for a different root type; Construct disposes the result if assigning
			// it fails.
			return new DAServerRoot();
		}

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to <c>other</c> instance.
		/// </summary>
		/// <param name="other">The other instance (of the same type) to compare with.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		protected bool ValueEquals([NotNull] DAServerComponent other)
		{
			Always.RequiresNotNull(other, "other");

			// Equality adds nothing beyond the base comparison; the root and back-end are not
			// compared here.
			if (other == this) return true;
			return base.ValueEquals(other);
		}

		#endregion

		#region Miscellaneous

		// The catch disposes a root that was created but not stored, then rethrows, so a failed
		// construction leaves no undisposed root.
		private void Construct()
		{
			DAServerRoot root = null;
			try
			{
				root = CreateRoot();
				this.Root = root;
			}
			catch (Exception)
			{
				root?.Dispose();
				throw;
			}
		}

		[NotNull]
		private DAServerComponent DeepClone()
		{
			return new DAServerComponent(this);
		}

		[UsedImplicitly, ObjectInvariantMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "OK")]
		private void ObjectInvariant()
		{
		}

		// The component owns its back-end: a replaced back-end is disposed here, including when
		// the new value is null during Dispose.
		private void OnComponentBackEndChange([CanBeNull] IDAComponentBackEnd oldValue)
		{
			if (oldValue != null)
			{
				// Ensure the old back-end releases all its resources
				oldValue.Dispose();
			}

			// With no back-end the root's back-end is cleared to null, detaching the tree.
			IDABranchBackEnd rootBackEnd = null;
			if (ComponentBackEnd != null)
				rootBackEnd = ComponentBackEnd.RootBackEnd;

			this.Root.BranchBackEnd = rootBackEnd;
		}

		// Designer serialization hook matched by name; an empty tree writes no Nodes content.
		private bool ShouldSerializeNodes()
		{
			return Nodes.Count != 0;
		}

		#endregion
	}
}

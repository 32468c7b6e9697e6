/*
 * Hosts a navigable hierarchy in the generalized browse control. The control holds an INavigable
 * and a starting node, and each time either is replaced it builds a fresh NavigableBrowseSupport,
 * which reads both back through delegates, and then runs the base class's three refresh calls.
 * Both fields start as empty placeholders, so the support always has non-null values to read. The
 * constructor must call Construct before capturing MinimumSize, so that the designer's reset and
 * serialize methods compare against the size InitializeComponent sets.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A generic navigation control, with selectable browse control kind.
	/// Navigates from a starting node through a hierarchy of nodes.
	/// </summary>
	[Designable(false)]
	internal class NavigableBrowseControl : BrowseControl
	{
		[Category("Browsing")]
		[DefaultValue(DefaultKind)]
		[Description("Determines whether the browse control contains a tree view, a list view, or both.")]
		[DisplayName("Kind")]
		[Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public new BrowseControlKinds Kind
		{
			get { return base.Kind; }
			set { base.Kind = value; }
		}

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public INavigable Navigable
		{
			get { return _navigable; }
			set
			{
				// Interface operands compare by reference, so assigning the same instance again
				// skips the rebuild and the refreshes, while an equal but distinct instance still
				// triggers them.
				if (value == _navigable)
					return;
				_navigable = value;
				// We have to refresh the whole tree when the navigable changes
				OnNavigableChanged();
			}
		}


		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public INavigableNode StartingNode
		{
			get { return _startingNode; }
			set
			{
				if (value == _startingNode)
					return;
				_startingNode = value;
				OnStartingNodeChanged();
			}
		}

		private readonly Size _initialMinimumSize;

		public NavigableBrowseControl()
		{
			Construct();

			// This is captured after Construct, so it holds the 162 by 150 size set in
			// InitializeComponent; ResetMinimumSize and ShouldSerializeMinimumSize both compare
			// against it.
			_initialMinimumSize = MinimumSize;
		}

		[NotNull]
		private NavigableBrowseSupport BrowseSupport
		{
			// The cast succeeds because this class only assigns NavigableBrowseSupport instances,
			// through UpdateBrowseSupport; any other type in the base property would make this
			// getter throw InvalidCastException.
			get { return (NavigableBrowseSupport) base.BrowseSupport; }
			set { base.BrowseSupport = value; }
		}

		private void Construct()
		{
			InitializeComponent();
			// This overrides the Tree-only kind that InitializeComponent has just set, so a new
			// control starts at DefaultKind.
			Kind = BrowseControlKinds.Tree | BrowseControlKinds.Controls;
			UpdateBrowseSupport();
		}


		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(Navigable != null);
			Contract.Invariant(StartingNode != null);
			Contract.Invariant(BrowseSupport != null);
		}


		/// <summary>
		/// The default value of the <see cref="Kind"/> property.
		/// </summary>
		public const BrowseControlKinds DefaultKind = BrowseControlKinds.Tree | BrowseControlKinds.Controls;


		[CanBeNull]
		private System.ComponentModel.IContainer components;

		[NotNull]
		private INavigable _navigable = new EmptyNavigable();

		[NotNull]
		private INavigableNode _startingNode = new DummyNavigableNode();


		private void OnNavigableChanged()
		{
			UpdateBrowseSupport();

			RefreshBrowseable();
			RefreshBrowsePresentation();
			RefreshNodePresentation();
		}


		private void OnStartingNodeChanged()
		{
			UpdateBrowseSupport();

			RefreshBrowseable();
			RefreshBrowsePresentation();
			RefreshNodePresentation();
		}


		private void UpdateBrowseSupport()
		{
			// The lambdas read the fields at call time rather than capturing their current values,
			// so the support follows later assignments too. The support is still rebuilt on each
			// change, before the refresh calls run.
			NavigableBrowseSupport browseSupport = new NavigableBrowseSupport(() => _navigable, () => _startingNode);
			BrowseSupport = browseSupport;
		}


		#region Component Designer-generated code

		/// <remarks/>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object",
			Justification = "Result of code generation.")]
		protected void ResetMinimumSize()
		{
			MinimumSize = _initialMinimumSize;
		}


		/// <remarks/>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object",
			Justification = "Result of code generation.")]
		[SuppressMessage("Design", "CA1062:Validate arguments of public methods",
			MessageId = "0", Justification = "Result of the form designer.")]
		[SuppressMessage("Design", "CA1062:Validate arguments of public methods",
			MessageId = "1", Justification = "Result of the form designer.")]
		protected bool ShouldSerializeMinimumSize()
		{
			return MinimumSize != _initialMinimumSize;
		}


		/// <remarks/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <remarks/>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
			Justification = "Result of code generation.")]
		private void InitializeComponent()
		{
			((ISupportInitialize)(this)).BeginInit();
			SuspendLayout();
			// 
			// NavigableBrowseControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Kind = BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.Tree;
			MinimumSize = new Size(162, 150);
			Name = "NavigableBrowseControl";
			((ISupportInitialize)(this)).EndInit();
			ResumeLayout(false);

		}

		#endregion
	}
}

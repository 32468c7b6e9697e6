/*
 * Base for designer components that hand tool strip items to a container. Assigning
 * ToolStripItemContainer moves the provider's registration from the old container to the new one.
 * Order and Separate are plain settings shown in the designer. Subclasses build the actual items
 * in GetToolStripItems.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Hidden from COM and from the toolbox, so only concrete subclasses are placed on a form.
/// </summary>
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public abstract class ToolStripItemProviderBase : Component, IToolStripItemProvider
{
	#region Tool Strip Item Container

	/// <summary>
	/// Current container this provider is registered with; null means it is registered nowhere
	/// through this property.
	/// </summary>
	[CanBeNull]
	private IToolStripItemContainer _toolStripItemContainer;

	/// <summary>
	/// Gets or sets the tool strip item container.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("Specifies the container in which the ToolStripItemContainer is registered.")]
	[DisplayName("Tool Strip Item Container")]
	[TypeConverter(typeof(ReferenceConverter))]
	public IToolStripItemContainer ToolStripItemContainer
	{
		get { return _toolStripItemContainer; }
		set
		{
			// Reassigning the same container does nothing, so it is never unregistered and
			// registered twice. Null is a valid value on either side.
			if (_toolStripItemContainer != value)
			{
				// Unregister before the field changes, so the old container is told while it is
				// still the stored one.
				_toolStripItemContainer?.UnregisterToolStripItemProvider(this);
				_toolStripItemContainer = value;
				_toolStripItemContainer?.RegisterToolStripItemProvider(this);
			}
		}
	}

	#endregion

	#region Order

	/// <summary>
	/// Gets or sets the element order.
	/// </summary>
	[DefaultValue(0)]
	[Description("Determines item order in tool strip item container.")]
	[DisplayName("Order")]
	public int Order { get; set; }

	#endregion

	#region Separate

	/// <summary>
	/// Gets or sets the value indicating whether items are separated.
	/// </summary>
	[DefaultValue(false)]
	[Description("Indicates whether tool strip items are separated and e.g. separators are displayed before and after them.")]
	[DisplayName("Separate")]
	public bool Separate { get; set; }

	#endregion

	#region Constructors

	/// <summary>
	/// Protected constructor.
	/// </summary>
	protected ToolStripItemProviderBase()
	{
	}

	/// <summary>
	/// Protected constructor.
	/// </summary>
	protected ToolStripItemProviderBase([NotNull] IContainer container)
	{
		Always.RequiresNotNull(container, nameof(container));
		// Adding to the container makes this provider one of its components.
		container.Add(this);
	}

	#endregion

	#region Abstract Methods

	/// <summary>
	/// Returns tool strip items.
	/// </summary>
	/// <param name="context">Context.</param>
	public abstract IEnumerable<ToolStripItem> GetToolStripItems(ITypeDescriptorContext context);

	#endregion
}

}

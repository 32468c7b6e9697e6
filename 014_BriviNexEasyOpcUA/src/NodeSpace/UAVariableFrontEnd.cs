namespace BriviNex.EasyOpc.UA.NodeSpace
{
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;
using BriviNex.BaseLib.NodeSpace;

/// <summary>
/// OPC-UA variable front-end, a lightweight base for front-end variables that keeps no data of its own.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[DisplayName("OPC-UA Variable Front End")]
[Editor("BriviNex.EasyOpc.UA.Forms.Design.IUANodeEditor, BriviNex.EasyOpcForms, Version=5.80.75.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class UAVariableFrontEnd : LeafFrontEnd, IUALeaf
{
    #region Construction

    /// <summary>
    /// Initializes new instance of <see cref="UAVariableFrontEnd" /> class with default configuration.
    /// </summary>
    public UAVariableFrontEnd()
        :
        this("")
    {
    }

    //// Copy constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="UAVariableFrontEnd"/> class.
    /// </summary>
    protected UAVariableFrontEnd([NotNull] UAVariableFrontEnd leafFrontEnd)
        :
        base(Always.PassThroughNonNull(leafFrontEnd, nameof(leafFrontEnd)))
    {
        // No need to call ObjectInvariant() here (does not define its own state)
    }

    /// <summary>
    /// Initializes new instance of <see cref="UAVariableFrontEnd" /> class with specified configuration.
    /// </summary>
    protected UAVariableFrontEnd([NotNull] string name)
        :
        base(Always.PassThroughNonNull(name, nameof(name)))
    {
     // Nothing to do
    }
    #endregion

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Clone returns a new UAVariableFrontEnd built by the copy constructor; a derived class
        // that does not override this gets a copy of base type.
        return DeepClone();
    }

    /// <summary>
    /// Node kind.
    /// </summary>
    [Category("Classification")]
    [DisplayName("Node Kind")]
    [Description("Determines whether the node is a variable, folder, or a root.")]
    [DefaultValue(UANodeKind.Variable)]
    public virtual UANodeKind NodeKind => UANodeKind.Variable;

    #region IValueEquatable Members

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to the current instance
    /// in respect to property values.
    /// </summary>
    /// <param name="other">The other object to compare to the current instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="Object" /> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method should not be called or overridden directly.
    /// </para>
    /// </remarks>
    public new bool ValueEquals(object other)
    {
        if (other == null)
        {
            return false;
        }

        // Optimization
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // An exact runtime type match is required, so a subclass instance never equals a base
        // instance.
        if (other.GetType() != GetType())
        {
            return false;
        }

        return ValueEquals((UAVariableFrontEnd)other);
    }
    #endregion

#region Private methods

    /// <summary>
    /// Performs a deep clone of the instance.
    /// </summary>
    /// <returns>A newly constructed deep copy of the instance.</returns>
    [return: NotNull]
    private UAVariableFrontEnd DeepClone()
    {
        return new UAVariableFrontEnd(this);
    }
#endregion

#region Protected methods

    /// <summary>
    /// Determines whether specified <see cref="UAVariableFrontEnd" /> is equal to the current instance
    /// in respect to comparison of their property values.
    /// </summary>
    /// <param name="other">The other object to compare to the current instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="Object" /> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method should not be called or overridden directly.
    /// </para>
    /// </remarks>
    protected bool ValueEquals([NotNull] UAVariableFrontEnd other)
    {
        // Unlike the public overload, a null here throws instead of returning false.
        Always.RequiresNotNull(other, nameof(other));

        // Optimization
        if (ReferenceEquals(other, this))
        {
            return true;
        }

        return base.ValueEquals(other);
    }
#endregion
} // class UAVariableFrontEnd
}

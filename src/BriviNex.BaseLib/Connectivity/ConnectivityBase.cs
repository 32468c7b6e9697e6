using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

using JetBrains.Annotations;
// ReSharper disable ConvertToUsingDeclaration
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantArgumentName

namespace BriviNex.BaseLib.Connectivity
{

/// <summary>
/// A base class for connectivities.
/// </summary>
/// <remarks>
/// This type embodies data type <b>Connectivity Base Data Type</b>, described in its
///  <a href="`rootSDKUri`DataTypes/BaseLibDataTypes.chm::/html/10c45538-507e-039e-6660-ef8064e652f3.htm">Scripting-friendly Data Types helpfile</a>.
/// </remarks>
[Serializable]
[Category("Connectivities")]
[Description("A base class for connectivities.")]
[Designable]
[DisplayName("Connectivity Base")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.ConnectivityBaseInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
[ToolboxItem(false)]
[ComVisible(false)]
[CLSCompliant(true)]
public class ConnectivityBase
: Widget,
    IConnectivity,
    IValueEquatable
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectivityBase"/> class.
    /// </summary>
    public ConnectivityBase()
    {
        // Every constructor ends by calling the virtual Construct, so a derived override runs
        // before the derived constructor body, and its fields are still at their defaults when it
        // does.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectivityBase"/> class based on another instance.
    /// </summary>
    /// <param name="connectivityBase">An instance of this class to use as a source of data.</param>
    public ConnectivityBase([NotNull] ConnectivityBase connectivityBase)
        : base(Diagnostics.Always.PassThroughNonNull(connectivityBase, "connectivityBase"))
    {
        // The source's data is copied by the base Widget constructor before Construct runs, so an
        // override of Construct can see the copied state but must not reset it.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectivityBase"/> class and adds it to the specified container.
    /// </summary>
    /// <param name="container">The container to add the new instance to.</param>
    public ConnectivityBase([NotNull] IContainer container)
    {
        // The container is checked before Construct so that a null argument throws before any
        // construction work is done.
        Diagnostics.Always.RequiresNotNull(container, "container");

        // Construct must run before the instance is added, so the container only ever receives a
        // fully initialized object.
        Construct();
        // The container takes ownership of this instance from here on, and later disposal of the
        // container reaches it as well.
        container.Add(this);
    }

    /// <summary>
    /// Initializes a new instance from serialized data.
    /// </summary>
    /// <param name="info">Serialized data, in a form of a serialization information object.</param>
    /// <param name="context">Contextual information about the source or destination.</param>
    protected ConnectivityBase([NotNull] SerializationInfo info, StreamingContext context)
        : base(Diagnostics.Always.PassThroughNonNull(info, "info"), context)
    {
        // Deserialization also passes through Construct, so setup that every instance needs
        // belongs there rather than in one constructor.
        Construct();
    }

    #endregion // Construction

    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // This always returns a ConnectivityBase, even when called on a derived instance that does
        // not override Clone, so a subclass that needs an exact copy must override Clone itself.
        return DeepClone();
    }

    #endregion // ICloneable Members

    #region IServiceProvider Members

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>
    /// A service object of type <paramref name="serviceType"/>.
    /// </returns>
    [CanBeNull]
    public virtual object GetService([NotNull] Type serviceType)
    {
        // The null check is made here, before delegating, so a null service type fails the same
        // way whatever the base does with it.
        Diagnostics.Always.RequiresNotNull(serviceType, "serviceType");

        // Delegate to base
        return base.GetService(serviceType);
    }

    #endregion // IServiceProvider Members

    #region ISerializable Members

    /// <summary>
    /// Populates a serialization information object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The object to populate with data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // A null info is rejected before any data is written to it.
        Diagnostics.Always.RequiresNotNull(info, "info");

        // Delegate to base
        base.GetObjectData(info, context);
    }

    #endregion // ISerializable Members

    #region IValueEquatable Members

    /// <summary>
    /// Indicates whether the values of two objects are equal, byte-by-byte.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if values of both operands (objects passed as arguments) are the same;
    /// otherwise, false.
    /// </returns>
    /// <threadsafety static="false" instance="true"/>
    public bool ValueEquals([CanBeNull] object other)
    {
        // A null argument is never equal to anything, which keeps the comparison from throwing on
        // null.
        if (other == null)
            return false;
        // Identity is checked first as a cheap short cut, since an object always equals itself.
        if (ReferenceEquals(this, other))
            return true;
        // The runtime types must match exactly, so a ConnectivityBase never equals an
        // EmptyConnectivity even when their shared data is the same.
        if (other.GetType() != this.GetType())
            return false;
        // The cast cannot fail here because the type check above has already passed.
        return ValueEquals((ConnectivityBase) other);
    }

    #endregion // IValueEquatable Members

    #region Internal Members

    /// <summary>
    /// Performs the construction steps common to all constructors.
    /// </summary>
    protected virtual void Construct()
    {
        // No code by default
    }

    #endregion // Internal Members

    #region Private Methods

    /// <summary>
    /// Indicates whether the values of this instance are equal to the values of another instance of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>
    /// true if values of this instance are the same as the values of the <paramref name="other"/>;
    /// otherwise, false.
    /// </returns>
    /// <threadsafety static="false" instance="true"/>
    protected bool ValueEquals([NotNull] ConnectivityBase other)
    {
        // Callers reach this overload only after their own null check, so a null argument here
        // means a caller broke that rule.
        Diagnostics.Always.RequiresNotNull(other);

        // This repeats the identity short cut for callers that enter through this overload
        // directly.
        if (ReferenceEquals(other, this))
            return true;
        // This class adds no data of its own, so equality rests entirely on the values held by
        // Widget.
        return base.ValueEquals(other);
    }

    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    /// <returns>A new instance with values copied from this instance.</returns>
    /// <threadsafety static="false" instance="true"/>
    [NotNull]
    private ConnectivityBase DeepClone()
    {
        // This uses the copy constructor, so the clone holds whatever state Widget copies.
        return new ConnectivityBase(this);
    }

    #endregion // Private Methods

}

} // namespace BriviNex.BaseLib.Connectivity

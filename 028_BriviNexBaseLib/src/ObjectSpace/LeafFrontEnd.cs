#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace.Internal;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.ObjectSpace
{

#region Public class LeafFrontEnd

/// <summary>
/// A leaf node that can be connected to a leaf back-end.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.ObjectSpace.LeafFrontEndInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ToolboxItem(false)]
[TypeConverter(typeof(LeafFrontEndConverter))]
public partial class LeafFrontEnd : Leaf, IValueEquatable
{
    /// <summary>
    /// Initializes a new instance with an empty name.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LeafFrontEnd() : this("")
    {
    }

    /// <summary>
    /// Initializes a new instance as a copy of another leaf front-end.
    /// </summary>
    /// <param name="leafFrontEnd">The object to copy from.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LeafFrontEnd([NotNull] LeafFrontEnd leafFrontEnd) : base(leafFrontEnd)
    {
        // The base copy constructor runs before this check, so a null source fails inside the base
        // first; this line only documents the contract.
        ContractUtils.RequiresNotNull(leafFrontEnd, "leafFrontEnd");
    }

    /// <summary>
    /// Initializes a new instance with the given name.
    /// </summary>
    /// <param name="name">The name of the node.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LeafFrontEnd([NotNull] string name) : base(name)
    {
        // The name is passed to the base before this check runs; an empty name is allowed and is
        // what the parameterless constructor uses.
        ContractUtils.RequiresNotNull(name, "name");
    }

    /// <summary>
    /// Initializes a new instance from serialized data.
    /// </summary>
    /// <param name="info">The serialization data.</param>
    /// <param name="context">The serialization context.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected LeafFrontEnd([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // Runs after the base has already read from info, so it states the precondition rather
        // than guarding the base call.
        ContractUtils.RequiresNotNull(info, "info");
    }

    /// <summary>
    /// Gets or sets the leaf back-end connected to this front-end.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    public ILeafBackEnd LeafBackEnd
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _leafBackEnd; }
        set
        {
            // The old value is captured before assignment so the change hook receives it; the hook
            // is skipped when the same reference is assigned again.
            ILeafBackEnd oldValue = _leafBackEnd;
            _leafBackEnd = value;
            if (_leafBackEnd != oldValue)
            {
                // The field already holds the new value when the hook runs, so overrides see
                // LeafBackEnd as the new back-end and oldValue as the previous one.
                OnLeafBackEndChange(oldValue);
            }
        }
    }

    /// <summary>
    /// Creates a deep copy of this object.
    /// </summary>
    /// <returns>The copy.</returns>
    public override object Clone()
    {
        // Returns the same deep copy as DeepClone, so a clone never shares state that DeepClone
        // copies.
        return DeepClone();
    }

    /// <summary>
    /// Populates the serialization data with the data of this object.
    /// </summary>
    /// <param name="info">The serialization data.</param>
    /// <param name="context">The serialization context.</param>
    [System.Security.SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Only documents the non-null requirement for analysis; the base call below does the
        // actual serialization.
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Determines whether the given object has the same value as this object.
    /// </summary>
    /// <param name="other">The object to compare with.</param>
    /// <returns><b>true</b> if the values are equal; otherwise, <b>false</b>.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
    public bool ValueEquals(object other)
    {
        // A null argument is never equal, even to an instance with an empty name.
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Exact runtime type match is required, so a derived instance and a base instance never
        // compare equal even with matching values.
        if (other.GetType() != GetType())
        {
            return false;
        }
        // The cast cannot fail because the runtime types were just shown to be identical.
        return ValueEquals((LeafFrontEnd)other);
    }

    /// <summary>
    /// Releases the resources used by this object, including the connected back-end.
    /// </summary>
    /// <param name="disposing">Whether the object is being disposed explicitly.</param>
    protected override void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls release the back-end only once, while the base
        // Dispose still runs on every call.
        if (!_disposed)
        {
            // The front-end owns its back-end: disposing the leaf disposes the connected back-end,
            // whichever disposing value is passed.
            if (_leafBackEnd != null)
            {
                _leafBackEnd.Dispose();
                // Cleared directly rather than through LeafBackEnd, so OnLeafBackEndChange is not
                // raised during disposal.
                _leafBackEnd = null;
            }
            _disposed = true;
        }
        // The base is called outside the guard so its own disposal logic decides how to treat
        // repeated calls.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Called when the leaf back-end has changed.
    /// </summary>
    /// <param name="oldValue">The previous leaf back-end.</param>
    protected virtual void OnLeafBackEndChange([CanBeNull] ILeafBackEnd oldValue)
    {
    }

    /// <summary>
    /// Reads the XML element content of this object.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// Writes the XML element content of this object.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
    }

    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Set once on first disposal and never reset.
    private bool _disposed;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ILeafBackEnd _leafBackEnd;
}

#endregion // Public class LeafFrontEnd

}

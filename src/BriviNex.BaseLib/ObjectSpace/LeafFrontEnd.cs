/*
 * Represents a leaf node that can hold one back-end object, which BranchFrontEnd assigns and
 * clears as the leaf is added, renamed or removed under it. The leaf mirrors nothing itself. Its
 * setter only reports a change of instance through an empty virtual hook, and Dispose disposes and
 * drops whatever back end is held at that moment. Cloning, equality and serialization check their
 * arguments and then defer to the base Leaf.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.ObjectSpace.Implementation;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.ObjectSpace
{

[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Leaf Front End")]
[InheritTesters(false)]
[Instances(@"BriviNex.BaseLibFactory.ObjectSpace.LeafFrontEndInstances, BriviNex.BaseLibFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[TypeConverter(typeof(LeafFrontEndConverter))]
public class LeafFrontEnd: Leaf, IValueEquatable
{
    // Makes Dispose dispose the back end at most once, while base.Dispose still runs on every
    // call.
    private bool _disposed;

    // Normally written by a parent through LeafBackEnd. Dispose writes it directly, so
    // OnLeafBackEndChange does not run there.
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ILeafBackEnd _leafBackEnd;

    // With an empty name, a parent BranchFrontEnd creates no back-end leaf for this node until it
    // is renamed.
    public LeafFrontEnd()
        : this("")
    {
    }

    // The copy is made by the base Leaf constructor, and _leafBackEnd is not set here.
    public LeafFrontEnd([NotNull] LeafFrontEnd leafFrontEnd)
        : base(leafFrontEnd.PassThroughNonNull("leafFrontEnd"))
    {
    }

    public LeafFrontEnd([NotNull] string name)
        : base(name.PassThroughNonNull("name"))
    {
    }

    // Present just to avoid warning CA1032
    protected LeafFrontEnd([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
    {
    }

    // A change of instance calls OnLeafBackEndChange with the old value. The setter does not
    // dispose the old object.
    [Browsable(false)]
    [CanBeNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    public ILeafBackEnd LeafBackEnd
    {
        [Pure]
        get { return _leafBackEnd; }
        set
        {
            var oldValue = _leafBackEnd;
            _leafBackEnd = value;
            if (!ReferenceEquals(_leafBackEnd, oldValue))
            {
                OnLeafBackEndChange(oldValue);
            }
        }
    }

    public override object Clone()
    {
        return DeepClone();
    }

    /// <exclude />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull("info");
        base.GetObjectData(info, context);
    }

    // The exact runtime type must match, so a subclass instance never equals a plain LeafFrontEnd;
    // after the null and identity checks, Leaf.ValueEquals decides.
    public bool ValueEquals(object other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // New additions in the inheritance hierarchy should change the following type compatibility test
        if (other.GetType() != GetType())
        {
            return false;
        }
        return ValueEquals((LeafFrontEnd) other);
    }

    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // This should shut down all the back end objects too
            if (_leafBackEnd != null)
            {
                // Dispose is the only place here that disposes the back end; when a parent clears
                // LeafBackEnd, the object is just dropped.
                _leafBackEnd.Dispose();
                _leafBackEnd = null;
            }
            _disposed = true;
        }
        base.Dispose(disposing);
    }

    // Empty hook for subclasses. It runs after the field already holds the new value.
    protected virtual void OnLeafBackEndChange([CanBeNull] ILeafBackEnd oldValue)
    {
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        reader.RequiresNotNull("reader");
        base.ReadXmlElement(reader);
    }

    protected bool ValueEquals([NotNull] LeafFrontEnd other)
    {
        other.RequiresNotNull("other");
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        return base.ValueEquals(other);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        writer.RequiresNotNull("writer");
        base.WriteXmlElement(writer);
    }

    // Returns a new instance built by the copy constructor.
    [NotNull]
    private LeafFrontEnd DeepClone()
    {
        return new LeafFrontEnd(this);
    }
}

} // namespace BriviNex.BaseLib.ObjectSpace

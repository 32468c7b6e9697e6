using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace.Implementation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.ObjectSpace.Implementation;

namespace BriviNex.BaseLib.NodeSpace
{
    /// <summary>
    /// Represents a <see cref="LeafFrontEnd"/> component.
    /// </summary>
    [Serializable]
    [CLSCompliant(true), ComVisible(false)]
    [Description("Represents a leaf front-end.")]
    [DisplayName("Leaf Front End")]
    [TypeConverter(typeof(LeafFrontEndConverter))]
    [ToolboxItem(false)]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.NodeSpace.LeafFrontEndInstances, BriviNex.BaseLibFactory, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class LeafFrontEnd : Leaf, IValueEquatable
    {
        // This guards Dispose, so the back end is released at most once.
        private bool _disposed;

        /// <summary>
        /// The leaf back-end for this node space element.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ILeafBackEnd _leafBackEnd;

        /// <summary>
        /// Initializes a new instance of the <see cref="LeafFrontEnd"/> class.
        /// </summary>
        public LeafFrontEnd()
            : this("")
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LeafFrontEnd"/> class.
        /// </summary>
        /// <param name="leafFrontEnd">The <see cref="LeafFrontEnd"/> object to copy from.</param>
        public LeafFrontEnd([NotNull] LeafFrontEnd leafFrontEnd)
            : base(Always.PassThroughNonNull(leafFrontEnd, "leafFrontEnd"))
        { }
            
        /// <summary>
        /// Initializes a new instance of the <see cref="LeafFrontEnd"/> class.
        /// </summary>
        public LeafFrontEnd([NotNull] string name)
            : base(Always.PassThroughNonNull(name, "name"))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LeafFrontEnd"/> class.
        /// </summary>
        protected LeafFrontEnd([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        { }

        /// <summary>
        /// Gets or sets the leaf back-end for this node space element.
        /// </summary>
        /// <value>
        /// The leaf back-end object.
        /// </value>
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
                // The old reference is captured before the field is overwritten so that the hook
                // can receive it. By the time the hook runs, the property already returns the new
                // value.
                ILeafBackEnd oldValue = _leafBackEnd;
                _leafBackEnd = value;
                // The hook fires only when the reference itself changes. Assigning the same
                // instance, or null over null, raises nothing. A back end that is replaced is not
                // disposed here; that is left to the hook or the caller.
                if (!ReferenceEquals(_leafBackEnd, oldValue))
                {
                    OnLeafBackEndChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>
        /// A cloned instance.
        /// </returns>
        public override object Clone()
        {
            // Every clone is exactly a LeafFrontEnd, even when this instance is a derived type,
            // because DeepClone always constructs the base class.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data necessary to serialize
        /// the target object. It implements the <see cref="ISerializable"/> interface.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to be populated with data.</param>
        /// <param name="context">The destination of this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            // Only base state is written. The back end is never part of the serialized data, so a
            // deserialized leaf has a null back end.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Determines whether this instance and a specified object, which is also a
        /// <see cref="NodeSpaceElement"/> object, have values that are the same.
        /// </summary>
        /// <param name="other">The other <see cref="NodeSpaceElement"/> object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if the <i>other</i> parameter is a <see cref="NodeSpaceElement"/> object
        /// and its value is the same as this instance; otherwise, <b>false</b>.
        /// </returns>
        public bool ValueEquals(object other)
        {
            // A null argument yields false rather than throwing, unlike the typed overload.
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Because the types must match exactly, a derived instance never equals a plain
            // LeafFrontEnd. This keeps the comparison symmetric in both directions.
            if (other.GetType() != GetType())
            {
                // Must be the exact same type
                return false;
            }
            // The cast cannot fail, because the exact runtime type was checked above.
            return ValueEquals((LeafFrontEnd) other);
        }

        /// <summary>
        /// Releases resources used by this object.
        /// </summary>
        /// <param name="disposing">If true, the object is being disposed rather than finalized.</param>
        protected override void Dispose(bool disposing)
        {
            // The back end is released only once, however often Dispose is called. Base.Dispose
            // still runs on every call, so the base type must tolerate repeated calls.
            if (!_disposed)
            {
                if (_leafBackEnd != null)
                {
                    // This runs whether disposing is true or false, so the back end is also
                    // disposed on the finalization path.
                    _leafBackEnd.Dispose();
                    // After disposal the property reads null, and setting it again raises no
                    // change hook.
                    _leafBackEnd = null;
                }
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when the value of the <see cref="LeafBackEnd"/> property is set.
        /// </summary>
        /// <param name="oldValue">The old value of the property.</param>
        protected virtual void OnLeafBackEndChange([CanBeNull] ILeafBackEnd oldValue)
        {
        }

        /// <summary>
        /// Deserializes the element from this object, including the surroundings, this is,
        /// a complete element or a complete document for the root element.
        /// </summary>
        /// <param name="reader">The text reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            // Reading restores only base state and leaves any existing back end untouched.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Determines whether this instance and another specified object have values that are the same.
        /// </summary>
        /// <param name="other">The other object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if the <i>other</i> parameter has value that are same as this instance; otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] LeafFrontEnd other)
        {
            Always.RequiresNotNull(other, "other");
            // This short-cut skips the base comparison when both references are the same object.
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // The back end plays no part in equality. Two leaves with different back ends but
            // equal base values compare as equal, which matches clones having no back end.
            return base.ValueEquals(other);
        }

        /// <summary>
        /// Serializes the element into an XML writer.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            // As with binary serialization, the back end is not written to XML.
            base.WriteXmlElement(writer);
        }

        [NotNull]
        private LeafFrontEnd DeepClone()
        {
            // The copy constructor only hands the source to the base constructor, and the back-end
            // field is private to this class. So a clone always starts with a null back end and
            // never shares the source's one, which avoids a double dispose.
            return new LeafFrontEnd(this);
        }
    }
}

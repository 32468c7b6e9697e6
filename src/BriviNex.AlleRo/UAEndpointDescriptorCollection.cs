/*
 * Keeps an ordered list of OPC UA endpoint descriptors as a Collection<T> subclass, with
 * order-sensitive equality, a union-based combine, cloning and an object-typed interface for COM
 * callers. Clone goes through DeepClone to the copy constructor, which builds a new
 * UAEndpointDescriptor from each element, so the clone shares no descriptor instance with the
 * source. The operators check that their collections contain no null items. Equals requires an
 * exact type match before it compares element by element. The nested converter named in the class
 * attribute governs how designers convert the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAEndpointDescriptorCollection))]
    [ComVisible(true)]
    [Description("A collection of OPC UA endpoint descriptors.")]
    [Designable]
    [DisplayName("OPC-UA Endpoint Descriptor Collection")]
    [Guid("F6E3B776-0BFD-4116-9306-A7A8BC417000")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(UAEndpointDescriptorCollection.ThisTypeConverter))]
    public sealed class UAEndpointDescriptorCollection : Collection<UAEndpointDescriptor>, ICloneable, _UAEndpointDescriptorCollection
    {
        public UAEndpointDescriptorCollection()
        {
        }

        /// <summary>
        /// ToList copies the sequence; when the sequence is the lazy projection passed in by the
        /// copy constructor, this is the point where each descriptor copy is actually made.
        /// </summary>
        public UAEndpointDescriptorCollection([NotNull] IEnumerable<UAEndpointDescriptor> items)
            : base(Always.PassThroughNonNull(items, nameof(items)).ToList())
        {
        }

        /// <summary>
        /// Every descriptor is copied through its own copy constructor, and null items are rejected
        /// before any copying happens.
        /// </summary>
        public UAEndpointDescriptorCollection([ItemNotNull] [NotNull] UAEndpointDescriptorCollection endpointDescriptorCollection)
            : this(Always.PassThroughAllNonNull(endpointDescriptorCollection, nameof(endpointDescriptorCollection))
                .Select(descriptor => new UAEndpointDescriptor(descriptor)))
        {
        }

        /// <summary>
        /// Null operands are allowed, but their items may not be null; object.Equals then handles
        /// the reference and null cases before it calls the Equals override.
        /// </summary>
        public static bool operator ==([CanBeNull] [ItemNotNull] UAEndpointDescriptorCollection left, [CanBeNull] [ItemNotNull] UAEndpointDescriptorCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] [ItemNotNull] UAEndpointDescriptorCollection left, [CanBeNull] [ItemNotNull] UAEndpointDescriptorCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        [ItemNotNull]
        [NotNull]
        public static UAEndpointDescriptorCollection operator +([ItemNotNull] [NotNull] UAEndpointDescriptorCollection first, [ItemNotNull] [NotNull] UAEndpointDescriptorCollection second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            return Add(first, second);
        }

        [ItemNotNull]
        [NotNull]
        public static UAEndpointDescriptorCollection Add([ItemNotNull] [NotNull] UAEndpointDescriptorCollection first, [ItemNotNull] [NotNull] UAEndpointDescriptorCollection second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            // Union drops repeated descriptors and keeps the order of first occurrence, so [A, B]
            // plus [B, C] yields [A, B, C]; the result holds the same descriptor instances, not
            // copies.
            return new UAEndpointDescriptorCollection(first.Union(second).ToList());
        }

        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEndpointDescriptorCollection)obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return ((IEnumerable<UAEndpointDescriptor>)this).HashCodeOfElements();
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return "OPC UA endpoint descriptors: " + ((IReadOnlyList<UAEndpointDescriptor>)this).ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        /// <summary>
        /// Returns the deep copy typed as object, as ICloneable requires, so callers must cast it
        /// back.
        /// </summary>
        public object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Null is rejected, and an argument that is not a descriptor throws InvalidCastException
        /// at the cast.
        /// </summary>
        void _UAEndpointDescriptorCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            base.Add((UAEndpointDescriptor)item);
        }

        bool _UAEndpointDescriptorCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.Contains((UAEndpointDescriptor)item);
        }

        IEnumerator _UAEndpointDescriptorCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int _UAEndpointDescriptorCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.IndexOf((UAEndpointDescriptor)item);
        }

        /// <summary>
        /// The base Collection&lt;T&gt; checks the index and throws ArgumentOutOfRangeException for
        /// any value outside the range from 0 to Count.
        /// </summary>
        void _UAEndpointDescriptorCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            base.Insert(index, (UAEndpointDescriptor)item);
        }

        bool _UAEndpointDescriptorCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.Remove((UAEndpointDescriptor)item);
        }

        [ItemNotNull]
        [NotNull]
        private UAEndpointDescriptorCollection DeepClone()
        {
            // Passing this to the copy constructor copies each descriptor, unlike Add and +, which
            // reuse the existing instances.
            return new UAEndpointDescriptorCollection(this);
        }

        private bool Equals([ItemNotNull] [NotNull] UAEndpointDescriptorCollection other)
        {
            // Order matters: the counts must be equal and the descriptors must be pairwise equal
            // in the same positions.
            return this.SequenceEqual(other);
        }

        Type _UAEndpointDescriptorCollection.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Hands a standard CollectionConverter to the base converter; the TypeConverter attribute
        /// on the class makes this the converter for the collection.
        /// </summary>
        private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
        {
            public ThisTypeConverter()
                : base(new CollectionConverter())
            {
            }
        }
    }
}

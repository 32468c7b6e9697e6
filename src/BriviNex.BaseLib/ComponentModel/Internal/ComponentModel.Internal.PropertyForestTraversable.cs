using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Represents an adapter for a value of <see cref="T:BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode"/> of a forest structure, based on <see cref="T:System.ComponentModel.PropertyDescriptor"/>.
    /// </summary>
    internal class PropertyForestTraversable : global::BriviNex.BaseLib.ComponentModel.Internal.PropertyForestTraversable<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraversable"/> class.
        /// </summary>
        /// <param name="target">A target for which to convert the forest.</param>
        public PropertyForestTraversable([global::JetBrains.Annotations.NotNull] object target)
            : base(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(target), EmptyConvertTo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraversable"/> class.
        /// </summary>
        /// <param name="target">A target for which to convert the forest.</param>
        /// <param name="attributeStore">An attribute store.</param>
        public PropertyForestTraversable([global::JetBrains.Annotations.NotNull] object target, [global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore attributeStore)
            : base(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(target), EmptyConvertTo, global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(attributeStore))
        {
        }

        /// <summary>
        /// Converts the specified property to the same property.
        /// </summary>
        /// <param name="property">The property.</param>
        [global::JetBrains.Annotations.CanBeNull]
        private static global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode EmptyConvertTo([global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode property)
        {
            // The identity converter never returns null, so the plain traversable never skips a
            // node.
            return property;
        }
    }

    /// <summary>
    /// Represents an adapter for value of type <typeparamref name="T"/> of a forest structure, based on <see cref="T:System.ComponentModel.PropertyDescriptor"/>.
    /// </summary>
    /// <typeparam name="T">The type of the items in the forest.</typeparam>
    internal class PropertyForestTraversable<T> : global::BriviNex.BaseLib.Graphs.Internal.IForestTraversable<T>, global::BriviNex.BaseLib.Graphs.Internal.IForestTraversable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraversable">PropertyForestTraversable</see> class.
        /// </summary>
        /// <param name="target">A target for which to convert the forest.</param>
        /// <param name="convertTo">A function to convert the node to type <typeparamref name="T"/>.</param>
        /// <param name="attributeStore">An attribute store.</param>
        public PropertyForestTraversable([global::JetBrains.Annotations.NotNull] object target, [global::JetBrains.Annotations.NotNull] global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> convertTo, [global::JetBrains.Annotations.CanBeNull] global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore attributeStore)
        {
            // Arguments are stored unchecked; the public overloads do the null checks, and
            // attributeStore may be null.
            this._target = target;
            this._convertTo = convertTo;
            this._attributeStore = attributeStore;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraversable">PropertyForestTraversable</see> class.
        /// </summary>
        /// <param name="target">A target for which to convert the forest.</param>
        /// <param name="convertTo">A function to convert the node to type <typeparamref name="T"/>.</param>
        public PropertyForestTraversable([global::JetBrains.Annotations.NotNull] object target, [global::JetBrains.Annotations.NotNull] global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> convertTo)
        : this(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(target), global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(convertTo), null)
        {
        }

        /// <summary>
        /// _target.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private readonly object _target;

        /// <summary>
        /// _convertTo.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private readonly global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> _convertTo;

        /// <summary>
        /// _attributeStore.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        private readonly global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore _attributeStore;

        /// <summary>
        /// Returns the forest traverser.
        /// </summary>
        global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser global::BriviNex.BaseLib.Graphs.Internal.IForestTraversable.GetForestTraverser()
        {
            return this.GetForestTraverser();
        }

        /// <summary>
        /// Returns the forest traverser.
        /// </summary>
        public global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser<T> GetForestTraverser()
        {
            // Each call returns a fresh traverser positioned before the first root, so traversals
            // never share position.
            return new global::BriviNex.BaseLib.ComponentModel.Internal.PropertyForestTraverser<T>(this._target, this._convertTo, this._attributeStore);
        }

        /// <summary>
        /// Asserts that the object invariant holds.
        /// </summary>
        [global::JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// Provides traverser over a forest full of PropertyTreeNode types.
    /// </summary>
    internal class PropertyForestTraverser<T> : global::BriviNex.BaseLib.ComponentModel.Internal.BasePropertyForestTraverser, global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser<T>, global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraverser">PropertyForestTraverser</see> class.
        /// </summary>
        /// <param name="target">A target for which to convert the forest.</param>
        /// <param name="convertTo">A function to convert the node to type <typeparamref name="T"/>.</param>
        /// <param name="attributeStore">An attribute store providing attributes for the nodes.</param>
        public PropertyForestTraverser(
        [global::JetBrains.Annotations.NotNull] object target,
        [global::JetBrains.Annotations.NotNull] global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> convertTo,
        [global::JetBrains.Annotations.CanBeNull] global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore attributeStore)
        : this(CreateRootNode(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(target), attributeStore), global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(convertTo), attributeStore)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyForestTraverser">PropertyForestTraverser</see> class.
        /// </summary>
        /// <param name="targetProperty">Target property.</param>
        /// <param name="convertTo">A function to convert the node to type <typeparamref name="T"/>.</param>
        /// <param name="attributeStore">An attribute store providing attributes for the nodes.</param>
        private PropertyForestTraverser(
            [global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode targetProperty,
            [global::JetBrains.Annotations.NotNull] global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> convertTo,
            [global::JetBrains.Annotations.CanBeNull] global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore attributeStore)
        {
            this._targetProperty = targetProperty;
            this._convertTo = convertTo;
            this._attributeStore = attributeStore;
        }

        /// <summary>
        /// Creates a root node.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="attributeStore">Attribute store.</param>
        [global::JetBrains.Annotations.NotNull]
        private static global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode CreateRootNode(
            [global::JetBrains.Annotations.NotNull] object target,
            [global::JetBrains.Annotations.CanBeNull] global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore attributeStore)
        {
            // The target is wrapped as a synthetic property named "[root]" whose value is the
            // target itself. This lets the top level be walked like any nested property.
            var rootProperty = new global::BriviNex.BaseLib.ComponentModel.Internal.ValuePropertyDescriptor("[root]", target.GetType(), false, target);

            // The root's component is the EmptyComponent sentinel. Because of that, children of
            // the root get no parent node and converters are not consulted for the root itself.
            return attributeStore is null ?
                new global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode(rootProperty, global::BriviNex.BaseLib.ComponentModel.Internal.BasePropertyForestTraverser.EmptyComponent, null) :
                new global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode(
                    new global::BriviNex.BaseLib.ComponentModel.Internal.AttributeBasedPropertyDescriptor(
                    rootProperty,
                    new global::BriviNex.BaseLib.ComponentModel.Internal.CachedAttributeProvider(
                        () => attributeStore.Version,
                        v => attributeStore.GetAttributesFor(null, null, v, rootProperty.PropertyType, rootProperty.Name, global::System.Array.Empty<global::System.Attribute>())),
                    () => target), global::BriviNex.BaseLib.ComponentModel.Internal.BasePropertyForestTraverser.EmptyComponent, null);
        }

        /// <summary>
        /// Returns component from the specified node, in case it is not the "empty" component. Implements the "no-root" logic in the constructor.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        private static object GetComponent([global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode node)
        {
            // Reference comparison against the sentinel tells the synthetic root apart from real
            // components.
            return node.Component == global::BriviNex.BaseLib.ComponentModel.Internal.BasePropertyForestTraverser.EmptyComponent ? null! : node.Component;
        }

        /// <summary>
        /// Returns given node, in case it is not root node. Helper function for creating the child traverser.
        /// </summary>
        /// <param name="node">A tree node. Normally has property descriptor set to the property descriptor corresponding to the "root" property of this traverser.</param>
        [global::JetBrains.Annotations.CanBeNull]
        private static global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode GetNoRootNode([global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode node)
        {
            // Children of the root are given a null parent, so the synthetic root never appears in
            // a node's parent chain.
            return node.Component == global::BriviNex.BaseLib.ComponentModel.Internal.BasePropertyForestTraverser.EmptyComponent ? null! : node;
        }

        /// <summary>
        /// Returns result of the GetValue method of the property contained in the specified node, or null in case the property cannot be gotten.
        /// </summary>
        /// <param name="node">Node which holds the property.</param>
        [global::JetBrains.Annotations.CanBeNull]
        private static object GetValue([global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode node)
        {
            // A getter that throws is treated as having no value, so one failing property prunes
            // its subtree instead of aborting the walk. Other exception types still propagate.
            try
            {
                return node.GetValue()!;
            }
            catch (global::System.Reflection.TargetInvocationException)
            {
                return null!;
            }
        }

        /// <summary>
        /// Returns result of the GetValue method of given property descriptor, or null in case the property cannot be gotten.
        /// </summary>
        /// <param name="propertyDescriptor">Property descriptor for which to get the value.</param>
        /// <param name="value">Value to get the property of.</param>
        [global::JetBrains.Annotations.CanBeNull]
        private static object GetValue(
            [global::JetBrains.Annotations.NotNull] global::System.ComponentModel.PropertyDescriptor propertyDescriptor,
            [global::JetBrains.Annotations.CanBeNull] object value)
        {
            try
            {
                return propertyDescriptor.GetValue(value)!;
            }
            catch (global::System.Reflection.TargetInvocationException)
            {
                return null!;
            }
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        public T Current
        {
            get
            {
                // Before the first MoveNext, after Reset, or after MoveNext returned false, there
                // is no current node.
                if (this._currentProperty is null)
                {
                    throw new global::System.InvalidOperationException().SetErrorId("BriviNex.{06276ACB}");
                }

                // The converted value is cached; the flag is cleared whenever the position
                // changes.
                if (this._currentIsValid)
                {
                    return this._current!;
                }

                // This path is reached only when the cache was cleared. It converts again and
                // treats a null result as an error, because MoveNext never stops on a node that
                // converts to null.
                this._current = this._convertTo(this._currentProperty);
                if (this._current is null)
                {
                    throw new global::System.InvalidOperationException().SetErrorId("BriviNex.{C91AF97A}");
                }
                this._currentIsValid = true;
                return this._current;
            }
        }

        /// <summary>
        /// Returns a child traverser.
        /// </summary>
        /// <exception cref="global::System.InvalidOperationException">The method called without traversal being successfully started.</exception>
        global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser.GetChildTraverser()
        {
            return this.GetChildTraverser();
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        object global::System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current!;
            }
        }

        /// <summary>
        /// Not needed in any way.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns a child traverser.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">The method called without traversal being successfully started.</exception>
        public global::BriviNex.BaseLib.Graphs.Internal.IForestTraverser<T> GetChildTraverser()
        {
            // The child traverser walks the properties of the current node's value, so a current
            // node is required.
            if (this._currentProperty is null)
            {
                throw new global::System.InvalidOperationException("Current must not be null.").SetErrorId("BriviNex.{B678052A}");
            }
            return new PropertyForestTraverser<T>(this._currentProperty!, this._convertTo, this._attributeStore);
        }

        /// <summary>
        /// Moves to the next element. After Reset or after constructing the instance, moves to the first element.
        /// If not successful, e.g. returning false, the position of the enumerator is undefined.
        /// </summary>
        /// <returns><c>true</c> if the move was successful; <c>false</c> if it cannot move further.</returns>
        public bool MoveNext()
        {
            for (;;)
            {
                // The cache is cleared before each step, so a skipped node never leaves a stale
                // value behind.
                this.ResetCurrentInternal();

                // Index advances only when a node exists. On exhaustion, _index stays at the last
                // valid position, so repeated calls keep returning false.
                this._currentProperty = this.GetPropertyAt(this._index + 1);
                if (this._currentProperty is null)
                {
                    break;
                }
                this._index++;

                this._current = this._convertTo(this._currentProperty)!;
                if (!(this._current is null))
                {
                    break;
                }

                // The member could not be converted into required type.
                // Just continue. There may be more items after it.
            }

            // Falling out of the loop with no node means the end was reached, and the state is
            // left as it is before the first element.
            if (this._currentProperty is null)
            {
                this.ResetCurrentInternal();
                this._currentProperty = null;
                return false;
            }
            this._currentIsValid = true;
            return true;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            this.ResetCurrentInternal();
            this._currentProperty = null;
            // The value -1 makes the first MoveNext look at index 0. The cached property
            // collection is kept across Reset.
            this._index = -1;
        }

        /// <summary>
        /// The node being processed now.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        private global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode? _currentProperty;

        /// <summary>
        /// _currentIsValid. The member just holds the information about whether the property _current holds the fresh value.
        /// </summary>
        private bool _currentIsValid;

        /// <summary>
        /// _current.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        private T _current;

        /// <summary>
        /// Property descriptors of all properties of the current target.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        [global::JetBrains.Annotations.ItemNotNull]
        private global::System.ComponentModel.PropertyDescriptorCollection? _properties;

        /// <summary>
        /// Attribute store of the traverser.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        private readonly global::BriviNex.BaseLib.ComponentModel.Internal.AttributeStore? _attributeStore;

        /// <summary>
        /// _convertTo.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private readonly global::System.Func<global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode, T> _convertTo;

        /// <summary>
        /// The property whose children this traverser traverses.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private readonly global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode _targetProperty;

        /// <summary>
        /// _index.
        /// </summary>
        private int _index = -1; // Important.

        /// <summary>
        /// Returns property at given index as a <see cref="PropertyTreeNode"/>, or <c>null</c> if the member could not be retrieved.
        /// </summary>
        /// <param name="index">The index within the collection of the property.</param>
        [global::JetBrains.Annotations.CanBeNull]
        private global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode? GetPropertyAt(int index)
        {
            // Properties are computed once per traverser on first use, so later changes to the
            // target's shape are not seen by this instance.
            this._properties ??= this.CreateProperties();

            if (index >= 0 && index < this._properties.Count)
            {
                var property = this._properties[index]!;
                // The parent value is read again for every child. A null value, or a getter that
                // throws, makes every index look past the end and ends the walk.
                var value = GetValue(this._targetProperty);
                if (value is not null)
                {
                    // With an attribute store, each child's attributes come from the store and are
                    // cached per store version. The child's value is read lazily from the parent
                    // value captured here.
                    return this._attributeStore is null ?
                        new global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode(property, value, GetNoRootNode(this._targetProperty)) :
                        new global::BriviNex.BaseLib.ComponentModel.Internal.PropertyTreeNode(new global::BriviNex.BaseLib.ComponentModel.Internal.AttributeBasedPropertyDescriptor(
                            property,
                            new global::BriviNex.BaseLib.ComponentModel.Internal.CachedAttributeProvider(
                                () => this._attributeStore.Version,
                                v => this._attributeStore.GetAttributesFor(value, null, v, property.PropertyType, property.Name, global::System.Array.Empty<global::System.Attribute>())),
                            () => GetValue(property, value)), value, GetNoRootNode(this._targetProperty));
                }
            }

            return null;
        }

        /// <summary>
        /// Returns property descriptors of this traverser.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        [global::JetBrains.Annotations.ItemNotNull]
        private global::System.ComponentModel.PropertyDescriptorCollection CreateProperties()
        {
            global::System.ComponentModel.PropertyDescriptorCollection? properties = null;

            object? value;
            // An attribute-based descriptor is copied before its value is remembered, so the
            // shared descriptor held by the node is not modified.
            global::BriviNex.BaseLib.ComponentModel.Internal.AttributeBasedPropertyDescriptor? propertyDescriptor = this._targetProperty.PropertyDescriptor as global::BriviNex.BaseLib.ComponentModel.Internal.AttributeBasedPropertyDescriptor;
            if (propertyDescriptor is not null)
            {
                propertyDescriptor = new global::BriviNex.BaseLib.ComponentModel.Internal.AttributeBasedPropertyDescriptor(propertyDescriptor);
                value = propertyDescriptor.RememberValue();
            }
            else
            {
                value = GetValue(this._targetProperty);
            }

            if (value is not null)
            {
                // User of this class promises that the traverser is of "reading" type.

                // We do need to look at converter first, in case there is special converter for the object.
                var convertedValue = GetComponent(this._targetProperty) is null ? null :
                    propertyDescriptor is null ? this._targetProperty.PropertyDescriptor.Converter : propertyDescriptor.Converter;

                if (convertedValue is not null)
                {
                    // A converter that does not support properties yields no children, even when
                    // the descriptor itself could provide them.
                    if (convertedValue.GetPropertiesSupported())
                    {
                        properties = convertedValue.GetProperties(null, value);
                    }
                }
                else
                {
                    properties = this._targetProperty.PropertyDescriptor.GetChildProperties(value, global::System.Array.Empty<global::System.Attribute>());
                }
            }
            // Any path with no properties yields the empty collection, so an empty or null target
            // produces a traverser with no items rather than null.
            return properties ?? global::System.ComponentModel.PropertyDescriptorCollection.Empty;
        }

        /// <summary>
        /// ResetCurrentInternal.
        /// </summary>
        private void ResetCurrentInternal()
        {
            this._currentIsValid = false;
            // The default of T is stored so that no stale converted value stays referenced.
            this._current = default!;
        }

        /// <summary>
        /// Asserts that the object invariant holds.
        /// </summary>
        [global::JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// Contains helper members for <c>PropertyForestTraverser</c>.
    /// </summary>
    /// <remarks>
    /// An abstract class was necessary because C# does not allow defining "static" members within a generic class.
    /// </remarks>
    internal abstract class BasePropertyForestTraverser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BasePropertyForestTraverser"/> class.
        /// </summary>
        protected BasePropertyForestTraverser()
        {
        }

        /// <summary>
        /// Empty component. We cannot use a static member of generic type and still use the field as a sentinel.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        protected static readonly object EmptyComponent = new object();
    }
}

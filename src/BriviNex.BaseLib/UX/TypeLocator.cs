using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.UX
{
    /// <summary>
    /// Represents a (potential) reference to a type. 
    /// </summary>
    /// <remarks>
    /// Members of this class do not actually validate the reference's target.
    /// Therefore, it is possible to construct a &quot;potential&quot; reference that refers to non-existing type.
    /// </remarks>
    [Serializable]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designable(false)]
    public class TypeLocator : Info
    {
        /// <summary>
        /// Each of the three fields is kept non-null by every constructor and setter. Equals,
        /// GetObjectData and the deserialization constructor all read them directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _assemblyName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _typeName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _typeNamespace;

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public TypeLocator()
            : this("", "", "")
        {
        }

        /// <summary>
        /// Constructor. Initializes the instance from a Type Locator String.
        /// </summary>
        /// <param name="typeLocatorString">
        /// A Type Locator String to initialize the new instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>typeLocatorString</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public TypeLocator([NotNull] string typeLocatorString)
        {
            // The check runs before the setter so the exception names the constructor argument
            // rather than "value".
            Always.RequiresNotNull(typeLocatorString, nameof(typeLocatorString));
            // This parses through the TypeLocatorString setter. Text before the first comma
            // becomes the type full name, and the rest becomes the assembly name.
            TypeLocatorString = typeLocatorString;
        }

        /// <summary>
        /// Constructor. Initializes the instance from an Assembly Name and a Type Full Name.
        /// </summary>
        /// <param name="assemblyName">
        /// An Assembly Name to initialize the new instance.
        /// </param>
        /// <param name="typeFullName">
        /// A Type Full Name to initialize the new instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>assemblyName</i> is a null reference (<b>Nothing</b> in Visual Basic), or
        /// <i>typeFullName</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public TypeLocator([NotNull] string assemblyName, [NotNull] string typeFullName)
        {
            Always.RequiresNotNull(assemblyName, nameof(assemblyName));
            Always.RequiresNotNull(typeFullName, nameof(typeFullName));
            // The assembly name is stored as given. The full name is then split into namespace and
            // type name by the TypeFullName setter.
            AssemblyName = assemblyName;
            TypeFullName = typeFullName;
        }

        /// <summary>
        /// Constructor. Initializes the instance from an Assembly Name, a Type Namespace, and a Type Name.
        /// </summary>
        /// <param name="assemblyName">
        /// An Assembly Name to initialize the new instance.
        /// </param>
        /// <param name="typeNamespace">
        /// A Type Namespace to initialize the new instance.
        /// </param>
        /// <param name="typeName">
        /// A Type Name to initialize the new instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>assemblyName</i> is a null reference (<b>Nothing</b> in Visual Basic), or
        /// <i>typeNamespace</i> is a null reference (<b>Nothing</b> in Visual Basic), or
        /// <i>typeName</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public TypeLocator([NotNull] string assemblyName, [NotNull] string typeNamespace, [NotNull] string typeName)
        {
            Always.RequiresNotNull(assemblyName, nameof(assemblyName));
            Always.RequiresNotNull(typeNamespace, nameof(typeNamespace));
            Always.RequiresNotNull(typeName, nameof(typeName));
            // The fields are assigned directly, with no parsing. Any dots in typeName stay in the
            // type name instead of moving into the namespace.
            _assemblyName = assemblyName;
            _typeName = typeName;
            _typeNamespace = typeNamespace;
        }

        /// <summary>
        /// Initializes a new instance that locates the given type (by the simple name of its assembly, and its full
        /// name); an empty locator for a <see langword="null"/> type.
        /// </summary>
        /// <param name="type">The type to locate.</param>
        public TypeLocator([CanBeNull] Type type)
            : this(type?.Assembly.GetName().Name ?? "", type?.FullName ?? type?.Name ?? "")
        {
        }

        /// <summary>
        /// Constructor. Initializes the instance from another Type Locator.
        /// </summary>
        /// <param name="typeLocator">
        /// A Type Locator to initialize the new instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>typeLocator</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public TypeLocator([NotNull] TypeLocator typeLocator)
            : this(
                Always.PassThroughNonNull(typeLocator, nameof(typeLocator)).AssemblyName,
                Always.PassThroughNonNull(typeLocator, nameof(typeLocator)).TypeNamespace,
                Always.PassThroughNonNull(typeLocator, nameof(typeLocator)).TypeName)
        {
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>info</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// Deserialization failure.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected TypeLocator([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names, matching those written by GetObjectData. Renaming a
            // property changes the key and breaks reading data saved earlier.
            _assemblyName = info.GetStringNotNull(nameof(AssemblyName));
            _typeName = info.GetStringNotNull(nameof(TypeName));
            _typeNamespace = info.GetStringNotNull(nameof(TypeNamespace));
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">
        /// A first <see cref="TypeLocator"/> instance to compare.
        /// </param>
        /// <param name="right">
        /// A second <see cref="TypeLocator"/> instance to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the two <see cref="TypeLocator"/> instances are equal;
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] TypeLocator left, [CanBeNull] TypeLocator right)
        {
            // This goes through the static object.Equals, which handles null on either side before
            // calling the virtual Equals. Two nulls compare equal, and null against an instance
            // does not.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">
        /// A first <see cref="TypeLocator"/> instance to compare.
        /// </param>
        /// <param name="right">
        /// A second <see cref="TypeLocator"/> instance to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the two <see cref="TypeLocator"/> instances are not equal;
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] TypeLocator left, [CanBeNull] TypeLocator right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the Assembly Name.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string AssemblyName
        {
            get { return _assemblyName; }
            // Null is rejected here, which keeps the non-null invariant of the field.
            set { _assemblyName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the Type Full Name.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TypeFullName
        {
            get {
                // Namespace and name are joined with a dot whenever the namespace is non-empty. For
                // example, "System" and "String" give "System.String". With an empty namespace the
                // result is the type name alone.
                if (!string.IsNullOrEmpty(TypeNamespace))
                    return $"{TypeNamespace}.{TypeName}";
                else
                    return TypeName;
            }

            set {
                Always.RequiresNotNull(value, nameof(value));
                // The split is at the last dot, so nested namespaces stay together. For example,
                // "A.B.C" becomes namespace "A.B" and name "C".
                var lastDotIndex = value.LastIndexOf('.');
                if (lastDotIndex < 0)
                {
                    // With no dot, the whole value is the type name and the namespace is empty.
                    TypeNamespace = "";
                    TypeName = value;
                }
                else
                {
                    TypeNamespace = value.Substring(0, lastDotIndex);
                    TypeName = value.Substring(lastDotIndex + 1);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Type Name.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the Type Locator String.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TypeLocatorString
        {
            get {
                // The getter joins the full name and the assembly name with a comma and no space.
                // For example, "System.String,mscorlib".
                return string.Join(",", TypeFullName, AssemblyName); // intentionally " " is not used here, for better backwards compatibility
            }
            set {
                Always.RequiresNotNull(value, nameof(value));
                // The split limit of 2 keeps any later commas inside the assembly part. For
                // example, "N.T,Asm, Version=1.0" gives "N.T" and "Asm, Version=1.0".
                var split = value.Split(new[] { ',' }, 2);
                // The type full name is set first, so the namespace and type name are replaced
                // before the assembly name is assigned.
                TypeFullName = split[0];
                AssemblyName = split.ElementAtOrDefault(1) ?? "";
            }
        }

        /// <summary>
        /// Gets or sets the Type Namespace.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TypeNamespace
        {
            get { return _typeNamespace; }
            set { _typeNamespace = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">
        /// An object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if this instance is equal to the value of another object;
        /// <b>false</b> otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Only instances of exactly the same runtime type can be equal. A derived type with
            // extra state is never equal to a base instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TypeLocator) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Only the base hash and the type name go into the hash. Instances that are equal
            // under Equals always have the same type name, so they hash alike. The instance is
            // mutable, so changing it after it has been stored in a hash-based collection moves
            // its hash.
            return (base.GetHashCode() * 397) ^ _typeName.GetHashCode();
        }

        /// <summary>
        /// Creates an exact copy of this instance.
        /// </summary>
        /// <returns>
        /// The object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The copy is made through the copy constructor. It always produces a TypeLocator,
            // even when called on a derived instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data along with additional context needed to serialize or deserialize this object.
        /// </summary>
        /// <param name="info">
        /// The serialization information to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <i>info</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// Serialization failure.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverridenMember")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base data is written first. The three keys below must match what the deserialization
            // constructor reads.
            base.GetObjectData(info, context);

            info.AddValue(nameof(AssemblyName), _assemblyName);
            info.AddValue(nameof(TypeName), _typeName);
            info.AddValue(nameof(TypeNamespace), _typeNamespace);
        }

        /// <summary>
        /// Determines whether this instance is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">
        /// An instance to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if this instance is equal to the value of another instance;
        /// <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <i>other</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        protected bool Equals([NotNull] TypeLocator other)
        {
            // Callers reach this only after the runtime type check, so other is non-null and of
            // the same type. The comparison is ordinal and case-sensitive.
            Always.RequiresNotNull(other, nameof(other));
            return
                base.Equals(other)
                    && _assemblyName == other._assemblyName
                    && _typeName == other._typeName
                    && _typeNamespace == other._typeNamespace;
        }

        /// <summary>
        /// Creates an exact copy of this instance.
        /// </summary>
        /// <returns>
        /// The object that is a copy of this instance.
        /// </returns>
        [NotNull]
        private TypeLocator DeepClone()
        {
            // The copy constructor copies the assembly name, namespace and type name. Strings are
            // immutable, so sharing them is enough for an independent copy.
            return new TypeLocator(this);
        }

        #region Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

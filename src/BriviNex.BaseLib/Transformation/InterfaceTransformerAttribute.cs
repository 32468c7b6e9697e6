using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Transformation
{
    /// <summary>
    /// Specifies a universal transformer for the selected target interfaces and optionally also an
    /// implementation class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If <see cref="ParameterTypeName"/> is an empty string, then parameterless constructor shall be
    /// used on the transformer type.
    /// </para>
    /// </remarks>
    /// <prohibited>
    /// A particular transformer type cannot be specified multiple times for the same target interface.
    /// </prohibited>
    /// <preconditions>
    /// <precondition cref="TransformerTypeName">TransformerTypeName cannot be null.</precondition>
    /// <precondition cref="TargetTypeNameArray">TargetTypeNameArray cannot be null or contain nulls.</precondition>
    /// </preconditions>
    /// <postconditions>
    /// <postcondition cref="ParameterTypeName">ParameterTypeName will equal to <i>parameterTypeName</i>.</postcondition>
    /// <postcondition cref="TransformerTypeName">TransformerTypeName will equal to <i>transformerTypeName</i>.</postcondition>
    /// <postcondition cref="TargetTypeNameArray">TargetTypeNameArray will equal to <i>targetTypeNameArray</i>.</postcondition>
    /// </postconditions>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class InterfaceTransformerAttribute : Attribute
    {
        /// <summary>
        /// Gets the type name for the transformation parameter.
        /// </summary>
        [CanBeNull]
        public string ParameterTypeName { get; }

        /// <summary>
        /// Gets the type name for the target interface type.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        public string[] TargetTypeNameArray { get; }

        /// <summary>
        /// Gets the type name for the transformer type.
        /// </summary>
        [NotNull]
        public string TransformerTypeName { get; }


        /// <summary>
        /// Gets a value indicating whether the transformer is constructed with service provider.
        /// </summary>
        public bool WithServiceProvider { get; }


        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceTransformerAttribute"/> class.
        /// </summary>
        /// <param name="transformerTypeName">Name of the transformer type.</param>
        /// <param name="parameterTypeName">Name of the transformer parameter type.</param>
        /// <param name="targetTypeNameArray">Name of the target interface types.</param>
        public InterfaceTransformerAttribute([NotNull] string transformerTypeName, [CanBeNull] string parameterTypeName,
            [ItemNotNull, NotNull] string[] targetTypeNameArray) :
            this(Always.PassThroughNonNull(transformerTypeName, nameof(transformerTypeName)), parameterTypeName,
                Always.PassThroughAllNonNull(targetTypeNameArray, nameof(targetTypeNameArray)), false)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceTransformerAttribute"/> class.
        /// </summary>
        /// <param name="transformerTypeName">Name of the transformer type.</param>
        /// <param name="parameterTypeName">Name of the transformer parameter type.</param>
        /// <param name="targetTypeNameArray">Name of the target interface types.</param>
        /// <param name="withServiceProvider">Value indicating whether transformer is initialized with service provider.</param>
        public InterfaceTransformerAttribute([NotNull] string transformerTypeName, [CanBeNull] string parameterTypeName,
            [ItemNotNull, NotNull] string[] targetTypeNameArray, bool withServiceProvider)
        {
            // The Type-based constructors pass an empty string here when AssemblyQualifiedName is
            // null, so these checks reject null but never reject an empty name.
            Always.RequiresNotNull(transformerTypeName, nameof(transformerTypeName));
            Always.RequiresAllNotNull(targetTypeNameArray, nameof(targetTypeNameArray));

            // The array is stored by reference, so a caller that keeps the array can still change
            // the names after construction.
            ParameterTypeName = parameterTypeName;
            TargetTypeNameArray = targetTypeNameArray;
            TransformerTypeName = transformerTypeName;
            WithServiceProvider = withServiceProvider;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceTransformerAttribute"/> class.
        /// </summary>
        /// <param name="transformerType">Type of the transformer.</param>
        /// <param name="parameterType">Type of the transformer parameter.</param>
        /// <param name="targetTypeArray">Target interface types.</param>
        public InterfaceTransformerAttribute([NotNull] Type transformerType, [CanBeNull] Type parameterType,
            [ItemNotNull, NotNull] Type[] targetTypeArray) :
            this(Always.PassThroughNonNull(transformerType, nameof(transformerType)).AssemblyQualifiedName ?? "",
                parameterType?.AssemblyQualifiedName,
                Always.PassThroughAllNonNull(targetTypeArray, nameof(targetTypeArray)).Select(type => type.AssemblyQualifiedName ?? "").ToArray())
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceTransformerAttribute"/> class.
        /// </summary>
        /// <param name="transformerType">Type of the transformer.</param>
        /// <param name="parameterType">Type of the transformer parameter.</param>
        /// <param name="targetTypeArray">Target interface types.</param>
        /// <param name="withServiceProvider">Value indicating whether transformer is initialized with service provider.</param>
        public InterfaceTransformerAttribute([NotNull] Type transformerType, [CanBeNull] Type parameterType,
            [ItemNotNull, NotNull] Type[] targetTypeArray, bool withServiceProvider) :
            this(Always.PassThroughNonNull(transformerType, nameof(transformerType)).AssemblyQualifiedName ?? "",
                parameterType?.AssemblyQualifiedName,
                Always.PassThroughAllNonNull(targetTypeArray, nameof(targetTypeArray)).Select(type => type.AssemblyQualifiedName ?? "")
                .ToArray(), withServiceProvider)
        {
        }


        /// <summary>
        /// Determines whether the specified <see cref="InterfaceTransformerAttribute" />
        /// instances are considered equal.
        /// </summary>
        /// <param name="left">The first <see cref="InterfaceTransformerAttribute" />
        /// to compare, or <b>null</b>.</param>
        /// <param name="right">The second <see cref="InterfaceTransformerAttribute" />
        /// to compare, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] InterfaceTransformerAttribute left, [CanBeNull] InterfaceTransformerAttribute right)
        {
            // This calls the static object.Equals, which handles null on either side before
            // reaching the override.
            return Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified <see cref="InterfaceTransformerAttribute" />
        /// instances are considered not equal.
        /// </summary>
        /// <param name="left">The first <see cref="InterfaceTransformerAttribute" />
        /// to compare, or <b>null</b>.</param>
        /// <param name="right">The second <see cref="InterfaceTransformerAttribute" />
        /// to compare, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered not equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] InterfaceTransformerAttribute left, [CanBeNull] InterfaceTransformerAttribute right)
        {
            return !Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified object instances are equal.
        /// </summary>
        /// <param name="obj">Object to compare with the current
        /// instance.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered equal, otherwise <b>false</b>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Equals and GetHashCode are overridden because Attribute's own versions compare field
            // values through reflection; here ParameterTypeName, the target array contents and
            // WithServiceProvider are compared explicitly.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so this cast cannot yield a derived type with extra state.
            var other = obj as InterfaceTransformerAttribute;
            return other != null && Equals(other);
        }


        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// An integer hash code.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                // Only TransformerTypeName is mixed in beyond the base hash. Attributes that are
                // equal here agree on it, so they still hash alike, but attributes differing only
                // in parameter or targets collide.
                var result = base.GetHashCode();
                // unchecked lets the multiply by 397 wrap around instead of throwing when checked
                // arithmetic is enabled.
                result = (result * (397)) ^ TransformerTypeName.GetHashCode();
                return result;
            }
        }
        private bool Equals([NotNull] InterfaceTransformerAttribute other)
        {
            // SequenceEqual compares the target names in order, so the same names in a different
            // order make the attributes unequal.
            return base.Equals(other) &&
                   ParameterTypeName == other.ParameterTypeName &&
                   TargetTypeNameArray.SequenceEqual(other.TargetTypeNameArray) &&
                   TransformerTypeName == other.TransformerTypeName &&
                   WithServiceProvider == other.WithServiceProvider;
        }
    }
}

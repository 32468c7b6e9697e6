using System.Diagnostics.CodeAnalysis;

namespace JetBrains.Annotations
{
    /// <summary>
    /// Defines the condition types for assertion methods.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Development uses <see href="http://www.jetbrains.com/resharper/features/code_annotation.html">Resharper code annotations</see>. This defines assertions that are derived from the Resharper definitions.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to true.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
        IS_TRUE = 0,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to false.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
        IS_FALSE = 1,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to null value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
        IS_NULL = 2,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to not null value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// Specifies the details for implicitly used symbol.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In combination with <see cref="ImplicitUseTargetFlags"/> specifies what exactly is using.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Flags]
    [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// The default
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Reading from the type
        /// </summary>
        Access = 1,

        /// <summary>
        /// Assigning the type
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Mapping as instantiation with fixed constructor signature
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Mapping as instantiation without constructor signature
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Specifies the target origin for implicitly used symbol.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In combination with <see cref="ImplicitUseKindFlags"/> specifies what exactly is targeted.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Flags]
    [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// The default. Same as <see cref="Itself"/>.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// The symbol itself.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of the symbol.
        /// </summary>
        Members = 2,

        /// <summary>
        /// The symbol and its members.
        /// </summary>
        WithMembers = Itself | Members,
    }
}

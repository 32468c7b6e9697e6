/*
 * Marks an assembly with a manifest namespace, given directly or taken from a type's namespace,
 * and can be applied more than once. Equality and hashing both combine the base attribute's result
 * with that namespace.
 */
namespace BriviNex.BaseLib.Reflection;

using Diagnostics;

/// <summary>
/// Can appear several times on one assembly, once for each manifest namespace.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
[ComVisible(false)]
public sealed class EmbeddedAssembliesAttribute : Attribute
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly string _manifestNamespace;

    public EmbeddedAssembliesAttribute(
        [NotNull]
        string manifestNamespace)
    {
        Always.RequiresNotNull(manifestNamespace);
        this._manifestNamespace = manifestNamespace;
    }

    /// <summary>
    /// A type in the global namespace has a null Namespace, so it is stored as an empty string.
    /// </summary>
    public EmbeddedAssembliesAttribute(
        [NotNull]
        Type sourceType)
        : this(Always.PassThroughNonNull(sourceType).Namespace ?? "")
    {
    }

    /// <summary>
    /// The static object.Equals returns true when both sides are null and false when only one is,
    /// before it reaches the override.
    /// </summary>
    public static bool operator ==([CanBeNull] EmbeddedAssembliesAttribute left, [CanBeNull] EmbeddedAssembliesAttribute right) => Equals(left, right);

    public static bool operator !=([CanBeNull] EmbeddedAssembliesAttribute left, [CanBeNull] EmbeddedAssembliesAttribute right) => !Equals(left, right);

    [NotNull]
    public string ManifestNamespace => this._manifestNamespace;

    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj is null)
        {
            return false;
        }

        // Any EmbeddedAssembliesAttribute is accepted here; the private Equals then compares the
        // base attribute and the namespace.
        return ReferenceEquals(this, obj) || obj is EmbeddedAssembliesAttribute other && this.Equals(other);
    }

    /// <summary>
    /// The hash mixes the same two parts that the private Equals compares, so equal attributes hash
    /// alike.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode() =>
        unchecked((base.GetHashCode() * 397) ^ this.ManifestNamespace.GetHashCode());

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private bool Equals([NotNull] EmbeddedAssembliesAttribute other) =>
        base.Equals(other) && this.ManifestNamespace == other.ManifestNamespace;
}

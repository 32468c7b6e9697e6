/*
 * Assembly-level attribute that carries a non-null branch string. Its value equality adds a Branch
 * comparison to the base Attribute equality, and its hash mixes both parts.
 */
namespace BriviNex.BaseLib.Reflection;

using Diagnostics;

[AttributeUsage(AttributeTargets.Assembly)]
[ComVisible(false)]
[Guid("50369CD3-5152-4624-A627-0153A495FECC")]
public sealed class AssemblyBranchAttribute : Attribute
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly string _branch;

    public AssemblyBranchAttribute(
        [NotNull]
        string branch)
    {
        // A null branch is rejected here, so Branch never returns null.
        Always.RequiresNotNull(branch);
        this._branch = branch;
    }

    [NotNull]
    public string Branch => this._branch;

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return this.Equals((AssemblyBranchAttribute)obj);
    }

    /// <summary>
    /// The base hash is multiplied by the prime 397 before the XOR so the two halves do not simply
    /// cancel out, and unchecked lets the product wrap instead of throwing.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode() =>
        unchecked((base.GetHashCode() * 397) ^ this.Branch.GetHashCode());

    private bool Equals([NotNull] AssemblyBranchAttribute other) =>
        base.Equals(other) && this.Branch == other.Branch;

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

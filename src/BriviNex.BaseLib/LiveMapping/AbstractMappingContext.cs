using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Represents an abstract mapping context.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public abstract class AbstractMappingContext 
    : Object2, ICloneable
{
    private AbstractMapping _parentMapping;

    /// <summary>
    /// When overridden, creates clones of this object.
    /// </summary>
    /// <returns>A clone of this object.</returns>
    public abstract object Clone();

    /// <summary>
    /// Constructs an object instance, initializing all properties to default values.
    /// </summary>
    protected AbstractMappingContext()
        : base()
    {
    }

    /// <summary>
    /// Constructs an object instance, initializing all properties from a template.
    /// </summary>
    /// <param name="template">The object to copy the properties from.</param>
    protected AbstractMappingContext([NotNull] AbstractMappingContext template)
        : this()
    {
        Always.RequiresNotNull(template, nameof(template));

        // Initialize basic properties
        ParentMapping = template.ParentMapping;
    }

    /// <summary>
    /// Delegates to the static object.Equals, which handles null on either side before calling the
    /// virtual Equals.
    /// </summary>
    public static bool operator ==([CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the parent mapping.
    /// </summary>
    /// <remarks>
    /// The purpose of this property is to allow individual contexts to access the overall picture (such as the parent
    /// mapping, its linking target, its mapping tags, etc.).
    /// </remarks>
    [CanBeNull]
    public AbstractMapping ParentMapping
    {
        [Pure] get { return _parentMapping; }
        // Only code in this assembly may re-parent a context; the copy constructor carries the
        // template's parent over unchanged.
        internal set { _parentMapping = value; }
    }

    /// <summary>
    /// Applies the specified member mapping definition on this definition.
    /// </summary>
    /// <param name="memberMappingDefinition">Member mapping definition</param>
    public virtual void ApplyMemberMappingDefinition([NotNull] AbstractMemberMappingDefinition memberMappingDefinition)
    {
        Always.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
    }

    /// <summary>
    /// Applies the specified type mapping definition on this definition.
    /// </summary>
    /// <param name="typeMappingDefinition">Type mapping definition</param>
    public virtual void ApplyTypeMappingDefinition([NotNull] AbstractTypeMappingDefinition typeMappingDefinition)
    {
        Always.RequiresNotNull(typeMappingDefinition, nameof(typeMappingDefinition));
    }

    /// <summary>
    /// Contexts of different runtime types are never equal, even with the same parent mapping, so a
    /// derived context cannot equal its base.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if(obj is null)
            return false;
        if(ReferenceEquals(this, obj))
            return true;
        if(obj.GetType() != GetType())
            return false;
        return Equals((AbstractMappingContext)obj);
    }

    /// <summary>
    /// Hashes only the parent mapping, matching what the protected Equals compares; a context with
    /// no parent hashes to 0.
    /// </summary>
    public override int GetHashCode()
    {
        return ParentMapping?.GetHashCode() ?? 0;
    }

    /// <summary>
    /// Parent mappings are compared by reference, not by value, so two contexts under distinct but
    /// similar mappings are unequal.
    /// </summary>
    protected bool Equals([NotNull] AbstractMappingContext other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return ReferenceEquals(ParentMapping, other.ParentMapping);
    }
}

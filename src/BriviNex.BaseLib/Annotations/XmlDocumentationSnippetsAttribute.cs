#region Using directives

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Annotations
{

/// <summary>
/// An attribute that defines snippets of XML documentation, and refers to a utility class where
/// they are defined.
/// These snippets may then be inserted to normal XML documentation elements by using <c>include</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
[ComVisible(false)]
public sealed class XmlDocumentationSnippetsAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlDocumentationSnippetsAttribute"/> class.
    /// </summary>
    /// <param name="xmlDocumentationSnippetsTypeName">
    /// Name of the type that defines the XML documentation snippets, as known by <see cref="Type.GetType(string)"/>.
    /// </param>
    public XmlDocumentationSnippetsAttribute([NotNull] string xmlDocumentationSnippetsTypeName)
    {
        // Stored as given; the name is not resolved here, so a misspelled type name is not
        // detected at this point.
        Always.RequiresNotNull(xmlDocumentationSnippetsTypeName, nameof(xmlDocumentationSnippetsTypeName));

        XmlDocumentationSnippetsTypeName = xmlDocumentationSnippetsTypeName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlDocumentationSnippetsAttribute"/> class.
    /// </summary>
    /// <param name="xmlDocumentationSnippetsType">
    /// Type that defines the XML documentation snippets.
    /// </param>
    public XmlDocumentationSnippetsAttribute([NotNull] Type xmlDocumentationSnippetsType)
        : this(Always.PassThroughNonNull(xmlDocumentationSnippetsType, nameof(xmlDocumentationSnippetsType)).AssemblyQualifiedName ?? "")
    {
    }

    #region Value-equality support

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator==([CanBeNull] XmlDocumentationSnippetsAttribute? left, [CanBeNull] XmlDocumentationSnippetsAttribute? right)
    {
        // Delegates to the virtual Equals, so two nulls compare equal and a single null compares
        // unequal.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator!=([CanBeNull] XmlDocumentationSnippetsAttribute? left, [CanBeNull] XmlDocumentationSnippetsAttribute? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// When implemented in a derived class, returns a unique identifier for this <see cref="Attribute"/> instance.
    /// </summary>
    public override object TypeId
    {
        get
        {
            // Because AllowMultiple is true, the TypeId must differ per snippets type; the '\0'
            // separator keeps the class name and type name from running together.
            return GetType().FullName + '\0' + XmlDocumentationSnippetsTypeName;
        }
    }

    #endregion

    #region Resources

    /// <summary>
    /// Type name of the XML documentation snippets type.
    /// </summary>
    [NotNull]
    public string XmlDocumentationSnippetsTypeName { get; }

    #endregion

    #region Value-equality support

    /// <summary>
    /// Determines whether the specified object refers to a semantically equivalent
    /// <see cref="XmlDocumentationSnippetsAttribute"/>.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current <see cref="XmlDocumentationSnippetsAttribute"/>.
    /// </param>
    /// <returns>
    /// true if the specified object is a semantically equivalent <see cref="XmlDocumentationSnippetsAttribute"/>;
    /// otherwise, false.
    /// </returns>
    public override bool Equals([CanBeNull] object? obj)
    {
        // Reference check after the null check short-circuits comparing an instance with itself.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        return obj is XmlDocumentationSnippetsAttribute other && Equals(other);
    }

    /// <summary>
    /// Returns a hash code for the field.
    /// </summary>
    /// <returns>
    /// A hash code for the field.
    /// </returns>
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyMemberInGetHashCode
        var hashCode = base.GetHashCode();
        // Combines the base hash with the type name so that equal attributes, as defined by the
        // private Equals, hash alike.
        hashCode = (hashCode * 397) ^ XmlDocumentationSnippetsTypeName.GetHashCode();
        // The following is not needed but included for completeness.
        hashCode = hashCode ^ 0;
        return hashCode;
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    /// <summary>
    /// Private overload: callers pass a non-null instance already known to be of this type.
    /// </summary>
    private bool Equals([NotNull] XmlDocumentationSnippetsAttribute other)
    {
        Debug.Assert(other != null);

        // Base equality compares the attribute's fields, so the extra name check keeps attributes
        // for different snippets types distinct.
        return base.Equals(other) && XmlDocumentationSnippetsTypeName == other.XmlDocumentationSnippetsTypeName;
    }

    #endregion
}

}

using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using DesignableAttribute = BriviNex.BaseLib.Annotations.DesignableAttribute;

namespace BriviNex.BaseLib.ComponentModel.Referencing;

/// <summary>
/// Represents a single segment of an element path.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public sealed class ElementPathSegment : Object2
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="objectType">Object type.</param>
    /// <param name="memberName">Member name (instance member name).</param>
    /// <param name="memberInfo">Member info.</param>
    /// <param name="extenderProvider">Extender provider. If not null, uses this parameter for Get instead of the member info.</param>
    /// <param name="extenderEventProvider">Extender event provider. If not null, uses this parameter.</param>
    public ElementPathSegment([NotNull] Type objectType, [NotNull] string memberName, [NotNull] MemberInfo memberInfo, [CanBeNull] IExtenderProvider? extenderProvider, [CanBeNull] IExtenderEventProvider? extenderEventProvider)
    {
        #pragma warning disable CA1062
        // Type, name and member are required because GetValue and ToString use them without
        // further checks.
        Always.RequiresNotNull(objectType);
        Always.RequiresNotNull(memberName);
        Always.RequiresNotNull(memberInfo);
        #pragma warning restore CA1062

        ObjectType = objectType;
        MemberName = memberName;
        MemberInfo = memberInfo;
        ExtenderProvider = extenderProvider;
        ExtenderEventProvider = extenderEventProvider;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Extender provider. If not null, uses this parameter for Get instead of the member info.
    /// </summary>
    [CanBeNull]
    public IExtenderProvider? ExtenderProvider { get; private set; }

    /// <summary>
    /// Extender event provider. If not null, uses this parameter.
    /// </summary>
    [CanBeNull]
    public IExtenderEventProvider? ExtenderEventProvider { get; private set; }

    /// <summary>
    /// Member info.
    /// </summary>
    [NotNull]
    public MemberInfo MemberInfo { get; }

    /// <summary>
    /// Member name (instance member name).
    /// </summary>
    [NotNull]
    public string MemberName { get; }

    /// <summary>
    /// Object type.
    /// </summary>
    [NotNull]
    public Type ObjectType { get; }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns property value of the associated object.
    /// </summary>
    /// <param name="targetObject">Object whose member (property or method/property) is being linked with this <see cref="ElementPathSegment"/> instance.</param>
    [CanBeNull]
    public object? GetValue([NotNull] object targetObject)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(targetObject);
        #pragma warning restore CA1062

        // For an extender property the get method belongs to the provider and receives the target
        // object as its only argument, instead of being read from the target itself.
        return
            ExtenderProvider != null ? ((MethodInfo)MemberInfo).Invoke(ExtenderProvider, new[] { targetObject }) :
            MemberInfo.GetValue(targetObject, null);
    }

    /// <summary>
    /// Returns a string that represents this object.
    /// </summary>
    public override string ToString()
    {
        // The trailing asterisk marks a segment served by an extender provider, so such segments
        // can be told apart in error messages.
        return string.Format(CultureInfo.InvariantCulture, "{0}.{1}{2}", ObjectType, MemberName, ExtenderProvider == null ? "" : "*");
    }

    #endregion
}

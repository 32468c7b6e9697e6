using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Specifies that the description displayed in VS Integration describing a property or event is to be
/// copied from another place. Specifically, it will be copied either from the type specified in the attribute
/// constructor or from <see cref="DescriptionAttribute.Description"/> property of the
/// <see cref="DescriptionAttribute"/>, whichever is lower in the type hierarchy.
/// </summary>
/// <remarks>
/// <para>
/// This is essentially a convenience-oriented alternative to <see cref="ReferencedTypeAttribute"/>, modified
/// so that the VS Integration displays the description immediately. It is used where the complexity of assigning
/// the description text to the <see cref="ReferencedTypeAttribute"/> constructor is not advantageous, e.g.
/// c# does not allow using constants there.
/// </para>
/// <para>
/// While the attribute derives from <see cref="DescriptionAttribute"/>, it is not indended to be used at runtime
/// as it completely replaces the description read from the reference place. Instead, use
/// <see cref="ReferencedTypeAttribute"/> when you need the description copied to the output designer assembly,
/// e.g. to display the text in a control.
/// </para>
/// </remarks>
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification="Does not apply to attributes.")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification="Does not apply to attributes.")]
[AttributeUsage(AttributeTargets.All)]
[ComVisible(false)]
public sealed class ReferencedDescriptionAttribute : DescriptionAttribute
{

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="referencedType">The type to take the description from.</param>
    /// <param name="propertyName">Name of the property or event whose description is taken from the referenced type.</param>
    public ReferencedDescriptionAttribute([NotNull] Type referencedType, [NotNull] string propertyName)
    {
        if (referencedType == null)
            throw new ArgumentNullException(nameof(referencedType));
        if (propertyName == null)
            throw new ArgumentNullException(nameof(propertyName));

        ReferencedType = referencedType;
        PropertyName = propertyName;

        // Read the description from the property attributes that were passed here
        string description = null;
        // The description is looked up once, when the attribute is constructed; a missing property
        // or an empty description leaves DescriptionValue null.
        var properties = TypeDescriptor.GetProperties(referencedType);
        // The lookup goes through TypeDescriptor, so it finds only what TypeDescriptor reports as
        // properties of the referenced type.
        var property = properties[propertyName];
        if (property != null)
        {
            var attributes = property.Attributes;
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            var descriptionAttribute = (DescriptionAttribute) attributes[typeof(DescriptionAttribute)];
            if (descriptionAttribute != null && !String.IsNullOrEmpty(descriptionAttribute.Description))
                description = descriptionAttribute.Description;
        }
        DescriptionValue = description;
    }

    /// <summary>
    /// Gets the type of the referenced place.
    /// </summary>
    [NotNull]
    public Type ReferencedType { get; private set; }

    /// <summary>
    /// Gets the name of the referenced property or event.
    /// </summary>
    [NotNull]
    public string PropertyName { get; private set; }
}

} // namespace BriviNex.BaseLib.Forms

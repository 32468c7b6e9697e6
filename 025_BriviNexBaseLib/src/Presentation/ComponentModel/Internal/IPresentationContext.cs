using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Provides contextual information for the object that implements element extension
    /// and methods that can serialize and/or deserialize XAML.
    /// </summary>
    /// <remarks>
    /// This context enables an extension to get the following information
    /// when it is required:
    /// <list type="bullet">
    /// <item>
    /// <description>Object being serialized or deserialized.</description>
    /// </item>
    /// <item>
    /// <description>Property on that object, such as a targeted property.</description>
    /// </item>
    /// <item>
    /// <description>
    /// Helper class that can convert an x:Name reference.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Helper class that can provide information about the parent XAML document
    /// being serialized.
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    public interface IPresentationContext
    {
        /// <summary>
        /// Gets a value that indicates whether implementation of the <see cref="TargetObject"/> and 
        /// <see cref="TargetProperty"/> methods in the context provider is valid to use.
        /// </summary>
        /// <value> true if the implementation of these methods is valid to use; otherwise, false.</value>
        bool IsValid { get; }

        /// <summary>
        /// Gets or sets a value that represents the object that is being serialized or 
        /// deserialized.
        /// </summary>
        /// <value> The target object, or null if the extension has not specified a provider.</value>
        [CanBeNull]
        object TargetObject { get; set; }


        /// <summary>
        /// Gets or sets a value that represents the target property.
        /// </summary>
        /// <value>
        /// The target property, or null if the extension has not specified a provider.
        /// </value>
        [CanBeNull]
        object TargetProperty { get; set; }


        /// <summary>
        /// Gets or sets a value that represents a helper class that can convert a x:Name reference.
        /// </summary>
        /// <value>
        /// The name resolver helper.
        /// </value>
        [CanBeNull]
        System.Xaml.IXamlNameResolver NameResolver { get; set; }


        /// <summary>
        /// Gets or sets a value that represents a helper class that can provide information 
        /// about the parent XAML document that is currently being serialized or deserialized.
        /// </summary>
        /// <value>
        /// The root object provider helper.
        /// </value>
        [CanBeNull]
        System.Xaml.IRootObjectProvider RootObjectProvider { get; set; }


        /// <summary>
        /// Gets or sets the named reference.
        /// </summary>
        [CanBeNull]
        NamedReference TargetElement { get; set; }

        /// <summary>
        /// Gets or sets a value that represents a helper class that can provide x:Name values.
        /// </summary>
        [CanBeNull]
        System.Xaml.IXamlNameProvider NameProvider { get; set; }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Enum GridItemKind
    //-------------------------------------------------------------------------
    // Enum GridItemKind
    //-------------------------------------------------------------------------
    /// <summary>
    /// Defines the kind of the <see cref="GridItem"/>.
    /// </summary>
    [ComVisible(false)]
    public enum GridItemKind
    {
        /// <summary>
        /// The grid item is null.
        /// </summary>
        None,

        /// <summary>
        /// The grid item is root of the all grid items, can never be visible.
        /// </summary>
        Root,

        /// <summary>
        /// The grid item is a category.
        /// </summary>
        Category,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// Its PropertyDescriptor can refer either to an item of a collection (including
        /// arrays), or to an ordinary (non-collection) property.
        /// </summary>
        Static,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// Its PropertyDescriptor refers to an ordinary property.
        /// </summary>
        StaticProperty,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// Its PropertyDescriptor refers to a subproperty (e.g. this is used on the items of the
        /// collection).
        /// </summary>
        StaticPropertySubProperty,

        /// <summary>
        /// The grid item is in the certain category described by
        /// ObjectPropertyObject with PropertyDescriptor.ComponentType == <c>parentGridItem.ObjectPropertyObjectType</c>.
        /// </summary>
        This,

        /// <summary>
        /// The grid item is in the certain category described by
        /// ObjectPropertyObject with PropertyDescriptor.ComponentType == <c>parentGridItem.ObjectPropertyObjectType</c>.
        /// Its PropertyDescriptor refers to an ordinary property.
        /// </summary>
        ThisProperty,

        /// <summary>
        /// The grid item is in the certain category described by
        /// ObjectPropertyObject with PropertyDescriptor.ComponentType == <c>parentGridItem.ObjectPropertyObjectType</c>.
        /// Its PropertyDescriptor refers to a subproperty.
        /// </summary>
        ThisPropertySubProperty,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// ObjectPropertyObject must be an object that not IsScalar (e.g. collection).
        /// </summary>
        Method,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// ObjectPropertyObject must be a __ComObject that IsPropertyPutRef or the IsScalar true or Nothing.
        /// </summary>
        MethodParameter,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// </summary>
        MethodParameterSubProperty,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// ObjectPropertyObject must be a __ComObject that IsPropertyPutRef or the IsScalar true or Nothing.
        /// </summary>
        MethodReturnedValue,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// </summary>
        MethodReturnedValueSubProperty,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// ObjectPropertyObject must be an object of type <see cref="BrowseLib.ManagedEvent"/>
        /// or <see cref="BrowseLib.UnmanagedEvent"/>.
        /// </summary>
        Event,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// ObjectPropertyObject must be an object of type <see cref="BrowseLib.EventParameters"/>
        /// and another (event parameter) must have IsPropertyPutRef or IsScalar true.
        /// </summary>
        EventParameter,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// </summary>
        EventParameterSubProperty,

        /// <summary>
        /// The grid item is the saved instance.
        /// </summary>
        SavedInstance,

        /// <summary>
        /// The grid item is in the certain category described by ObjectPropertyObject.
        /// </summary>
        SavedInstanceSubProperty,

        /// <summary>
        /// The grid item corresponds some unknown (for this grid item library) property object.
        /// Can be visible as long as it has a parent which has expand button.
        /// </summary>
        UnknownProperty,

        /// <summary>
        /// The grid item corresponds no property object.
        /// Can be visible as long as it has a parent which has expand button.
        /// </summary>
        NoProperty,
    }
    #endregion
}

/*
 * Builds a Windows Forms ImageList from bitmaps embedded as manifest resources next to binding
 * types. GetBindingImageList asks GetBindingTypeBitmap for each type and keys every image it finds
 * by the type's simple name, skipping types that have no resource. If anything throws partway
 * through, the partly filled list is disposed before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Design
{

static class AbstractBindingEditor
{

[NotNull]
internal static ImageList GetBindingImageList([NotNull] IEnumerable<Type> bindingTypes)
{
    ImageList result = null;
    try
    {
        result = new ImageList();
        foreach (Type bindingType in bindingTypes)
        {
            Bitmap bitmap = GetBindingTypeBitmap(bindingType);
            if (bitmap != null)
            {
                result.Images.Add(bindingType.Name, bitmap);
            }
        }
        return result;
    }
    catch (Exception)
    {
        // ReSharper disable once AssignNullToNotNullAttribute
        result?.Dispose();
        throw;
    }
}

[CanBeNull]
internal static Bitmap GetBindingTypeBitmap([NotNull] Type bindingType)
{
    string resourceName = bindingType.Name + ".bmp";
    // The Type overload of GetManifestResourceStream scopes the name to the type's namespace, so
    // the resource must be embedded under that namespace.
    Stream stream = bindingType.Assembly.GetManifestResourceStream(bindingType, resourceName);
    if (stream == null)
        return null;
    Bitmap result = new Bitmap(stream);
    stream.Close();
    return result;
}

}

}

/*
 * Extends Image with a method that hands its argument and the argument's name to
 * ContractUtils.RequiresNotNull, then registers a non-null Bitmap result condition before any
 * other statement runs, and finally returns the local newBitmap variable; no pixel data of the
 * input is read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Drawing.Extensions
{
////
/// <include file='ImageDoc.xml' path='doc/class[@name="ImageExtensions"]/*' />
////
[ComVisible(false)]
public static class ImageExtensions
{
////
/// <include file='ImageDoc.xml' path='doc/member[@name="ImageExtensions.MakeGrayscale3(Image)"]/*' />
////
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
public static Bitmap MakeGrayscale3([NotNull] this Image original)
{
    ContractUtils.RequiresNotNull(original, "original");
    ContractUtils.EnsuresNotNullResult<Bitmap>();

    Bitmap newBitmap = null;
    return newBitmap;
}

} // class ImageExtensions

} // namespace BriviNex.BaseLib.Drawing.Extensions

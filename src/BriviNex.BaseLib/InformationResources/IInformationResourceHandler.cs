using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.InformationResources
{
    /// <summary>
    ///   A handler of information resources.
    /// </summary>
    /// <remarks>
    ///   <note>
    ///     Unlike most of the interfaces in this DLL, this interface is <strong>not</strong> intended for use in COM
    ///     client code. Therefore, we are not applying the standard COM dispatch interface pattern to it, and
    ///     implementations do <strong>not</strong> provide any COM-compatible versions of this interface.
    ///   </note>
    /// </remarks>
    [ComVisible(false)]
    public interface IInformationResourceHandler<TInformation>
    {
        /// <summary>
        /// Lets a caller choose among handlers by URI before requesting anything; a null uri is
        /// rejected with ArgumentNullException.
        /// </summary>
        [Annotations.Throws(typeof(ArgumentNullException))]
        bool CanHandle([NotNull] System.Uri uri);

        /// <summary>
        /// Never returns null, as the NotNull mark states; callers read the resource out of the
        /// ValueResult, and InvalidOperationException is also declared.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(InvalidOperationException))]
        ValueResult<TInformation> GetResource([NotNull] System.Uri uri);

        /// <summary>
        /// The existence answer comes wrapped in ValueResult&lt;bool&gt;, so callers inspect the
        /// result before reading the Boolean.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(InvalidOperationException))]
        ValueResult<bool> ResourceExists([NotNull] System.Uri uri);
    }
}

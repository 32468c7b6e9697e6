/*
 * Serves licenses from resources that are registered in advance: each license ID maps to a
 * resource descriptor whose URL is opened on demand. GetLicense looks up the descriptor, opens its
 * URL through LicensingManagement.StreamResourceHandler, probes the stream for text and hands it
 * to the text or binary reader in LicenseUtilities. Descriptors must be registered through
 * AddLicenseResourceDescriptor before their IDs can be found or listed. The store is read-only:
 * PutLicense always throws after its argument check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Read-only resource license store.
    /// </summary>
    /// ------------------------------------------------------------------------
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once ClassCanBeSealed.Global
    public class ResourceLicenseStore : LicenseStore
    {
        #region Private fields

        /// <summary>
        /// Maps license ID to its descriptor; the default string comparer makes lookups ordinal and
        /// case-sensitive, so "Abc" and "abc" are separate entries.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<string, ResourceDescriptor> _licenseResourceDescriptorDictionary =
            new Dictionary<string, ResourceDescriptor>();

        #endregion

        // ------------------------------------------------------------------------
        #region Public methods

        /// <summary>
        /// Registers a license according to supplied license resource descriptor.
        /// </summary>
        /// <param name="licenseId">Unique identifier of the license.</param>
        /// <param name="resourceDescriptor">Description of the license location.</param>
        /// ------------------------------------------------------------------------
        public void AddLicenseResourceDescriptor(
            [NotNull] string licenseId,
            [NotNull] ResourceDescriptor resourceDescriptor)
        {
            Always.RequiresNotNull(licenseId, nameof(licenseId));
            Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));
            // The descriptor is stored as given and is not opened here, so a bad URL only shows up
            // later as a false result from GetLicense.
            _licenseResourceDescriptorDictionary.AddNew(licenseId, resourceDescriptor);
        }

        #endregion

        // ------------------------------------------------------------------------
        #region Public methods overridden from LicenseStore

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="licenseId">See base class.</param>
        /// <param name="license">See base class.</param>
        /// ------------------------------------------------------------------------
        public override bool GetLicense(string? licenseId, out ILicense? license)
        {
            Always.RequiresNotNull(licenseId, nameof(licenseId));

            // Cleared first so that every early false return leaves the out value null; only the
            // two LicenseUtilities readers can set it.
            license = null;
            if (!_licenseResourceDescriptorDictionary.TryGetValue(licenseId, out ResourceDescriptor? resourceDescriptor))
                return false;

            {
                var uri = resourceDescriptor.Url;
                // A descriptor without a URL skips this block and ends in the final false return.
                if (uri != null)
                {
                    var informationResourceHandler = LicensingManagement.StreamResourceHandler;
                    // A URL that the shared handler cannot handle yields false rather than an
                    // error.
                    if (!informationResourceHandler.CanHandle(uri))
                        return false;
#pragma warning disable 618
                    // The warning being suppressed is CS0618, because GetResource is marked
                    // obsolete.
                    var result = informationResourceHandler.GetResource(uri);
#pragma warning restore 618
                    if (!result.Succeeded)
                        return false;
                    var stream = result.Value;
                    bool isTextStream;
                    try
                    {
                        // Only the start of the stream is probed, with a limit of 1024, to choose
                        // between the two readers.
                        isTextStream = stream.IsText(1024);
                    }
                    catch (IOException)
                    {
                        // An IOException while probing counts as a missing license; other
                        // exception types propagate to the caller.
                        return false;
                    }

                    // Non-text content goes to the binary reader and text to the text reader; the
                    // chosen reader's result becomes the return value.
                    if (!isTextStream)
                        return LicenseUtilities.ReadLicenseFromBinaryStream(stream, out license);
                    return LicenseUtilities.ReadLicenseFromTextStream(stream, out license);
                }
            }

            return false;
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="license">See base class.</param>
        /// <returns>See base class.</returns>
        /// ------------------------------------------------------------------------
        public override bool PutLicense(ILicense license)
        {
            Always.RequiresNotNull(license, nameof(license));
            // The error ID is attached so callers can recognise this particular refusal.
            throw new NotSupportedException("Not supported; cannot put license into a resource license store.")
                .SetErrorId("BriviNex.{264CFF2D}");
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="licenseIDs">See base class.</param>
        /// ------------------------------------------------------------------------
        public override void QueryLicenseIDs(HashSet<string> licenseIDs)
        {
            Always.RequiresAllNotNull(licenseIDs, nameof(licenseIDs));
            // The registered IDs are added to the set supplied by the caller; nothing is returned.
            licenseIDs.AddRange(_licenseResourceDescriptorDictionary.Keys);
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// ------------------------------------------------------------------------
        public override string ToString() => "resource";

        /// <summary>
        /// See base class.
        /// </summary>
        /// ------------------------------------------------------------------------
        public override bool Secure => false;

        #endregion

        #region Private methods

        /// <summary>
        /// The body is empty; the attribute marks the method as reached without direct calls, so it
        /// is not reported as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}

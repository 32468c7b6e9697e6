/*
 * Extends the physical file provider so that a subpath under its root can be opened as a writable
 * file info. GetWritableFileInfo strips leading separators, resolves the subpath against Root and
 * drops any rooted or escaping result.
 */
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;
using System;
using System.IO;
using System.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    internal class PhysicalWritableFileProvider : PhysicalFileProvider, IWritableFileProvider
    {
        /// <summary>
        /// Takes only Root from the given provider and always uses Sensitive exclusion filters,
        /// whatever the source provider used.
        /// </summary>
        public PhysicalWritableFileProvider([NotNull] PhysicalFileProvider physicalFileProvider) :
            this(Check.PassThroughNonNull(physicalFileProvider, nameof(physicalFileProvider)).Root,
                    ExclusionFilters.Sensitive)
        {
        }

        public PhysicalWritableFileProvider([CanBeNull] String root) : base(root)
        {
        }

        public PhysicalWritableFileProvider([CanBeNull] String root, ExclusionFilters filters) : base(root, filters)
        {
        }

        public IWritableFileInfo GetWritableFileInfo(String subpath)
        {
            // Trimming turns "/a/b" into "a/b" under Root; a path still rooted afterwards, such as
            // a drive path, is rejected.
            subpath = subpath?.TrimStart(PathUtilities.PathSeparators.ToArray());
            if (Path.IsPathRooted(subpath))
                subpath = null;

            var filePath = (this.Root == null || subpath == null) ? null : PathUtilities.GetFullPath(this.Root, subpath);
            // Paths that resolve outside Root are rejected.
            if (filePath != null && !Path.GetFullPath(filePath).StartsWith(this.Root, StringComparison.OrdinalIgnoreCase))
                filePath = null;
            // A rejected path still yields a file info built on an empty path, so callers never
            // receive null.
            return new PhysicalWritableFileInfo(filePath ?? "");
        }
    }
}

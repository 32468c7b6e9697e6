/*
 * Describes one browsable type and its column id sets for form browsing, with contract checks on
 * arguments and results. Equality and hash codes are keyed only on the held Type, so descriptions
 * work as dictionary or set keys per type. ToString picks the first usable label in a fixed
 * fallback order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;


#pragma warning disable 1591

// ReSharper disable MemberCanBeInternal
// ReSharper disable RedundantCast

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    class BrowseTypeDescription
    {
        [CanBeNull]
        [LocalizationRequired(true)]
        private string _displayName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly Type _thisType;

        /// <summary>
        /// Starts as an empty sequence rather than null so the non-null invariant holds from
        /// construction onward.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<Guid> _columns = Enumerable.Empty<Guid>();

        /// <summary>
        /// Same empty-start rule as the columns field, kept by the invariant method below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<Guid> _childColumns = Enumerable.Empty<Guid>();

        /// <summary>
        /// Both presentation arguments are checked as required non-null; the type argument may be
        /// null.
        /// </summary>
        public BrowseTypeDescription([NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation, [CanBeNull] Type type)
        {
            ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
            ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
        }

        [NotNull]
        public IEnumerable<Guid> ChildColumns
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();

                return default(IEnumerable<Guid>);
            }
        }

        [NotNull]
        public IEnumerable<Guid> Columns
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();

                return default(IEnumerable<Guid>);
            }
        }

        [NotNull]
        [LocalizationRequired(true)]
        public string DisplayName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        [CanBeNull]
        public Type ThisType
        {
            get { return _thisType; }
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = @"0#")]
        public override bool Equals(object obj)
        {
            // A null or non-BrowseTypeDescription argument makes the cast yield null, so Equals
            // returns false.
            BrowseTypeDescription browseTypeDescription = obj as BrowseTypeDescription;
            // Two descriptions match when their types compare equal with Type's == operator,
            // including when both are null.
            if ((browseTypeDescription != null) && (browseTypeDescription._thisType == _thisType))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing the same Type that Equals compares keeps equal descriptions on equal hash
            // codes; a null type hashes to 0.
            if (_thisType != null)
            {
                return _thisType.GetHashCode();
            }
            return 0;
        }

        [LocalizationRequired(true)]
        public override string ToString()
        {
            // Fallback order is a non-empty display name, then the type's own text such as
            // "System.String", then an empty string.
            if (!String.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }
            if (_thisType != null)
            {
                return _thisType.ToString();
            }
            return "";
        }

        private void Initialize([NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation)
        {
            ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
            ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks these invariants at public method exits, so both column
            // sequences must never be set to null.
            Contract.Invariant(_columns != null);
            Contract.Invariant(_childColumns != null);
        }
    }
}

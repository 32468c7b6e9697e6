/*
 * Code Contracts preconditions for the setters of _EasyDAClientTimeouts. Each operation timeout
 * listed here must be zero or greater. A negative value raises ArgumentOutOfRangeException in any
 * implementation that the contract tools rewrite.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAClientTimeouts))]
    internal abstract class EasyDAClientTimeoutsContract : _EasyDAClientTimeouts
    {
		#region '_EasyDAClientTimeouts' contract members

		#region Properties

		public abstract string DisplayString
        {
            get;
        }

		public abstract string StandardName
        {
            get;
            set;
        }

		#endregion

		#endregion

        #region Properties

		public int BrowseAccessPaths
        {
            set
            {
                // The same check is repeated for each browse, property, read and write timeout
                // below. For example, 0 passes and -5 fails.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int BrowseNodes
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int BrowseProperties
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int BrowseServers
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int GetProperty
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int ReadItem
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int WriteItem
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Returns the object's runtime type through the interface's GetType member.
		/// </summary>
		Type _EasyDAClientTimeouts.GetType()
        {
            return GetType();
        }

		#endregion
    }
}

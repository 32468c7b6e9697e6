using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Contains information gathered about a server (computer).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ServerInfo
    {
        /// <summary>
        /// All four properties read and write straight through this struct, so this instance holds
        /// no other copy of the name, comment or version numbers.
        /// </summary>
        private Management.SERVER_INFO_101 _computerinfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerInfo"/> class.
        /// </summary>
        public ServerInfo() : this(default(Management.SERVER_INFO_101))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerInfo"/> class.
        /// </summary>
        public ServerInfo([CanBeNull] string name) : this()
        {
            // Chained to the parameterless constructor first, so the name lands on a default
            // struct and the comment and version fields stay at their defaults (null and zero).
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerInfo"/> class.
        /// </summary>
        internal ServerInfo(Management.SERVER_INFO_101 info)
        {
            // The struct is stored as given, and later property sets change only this instance's
            // copy, never the caller's value.
            _computerinfo = info;
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        [CanBeNull]
        public string Name
        {
            get
            {
                return _computerinfo.sv101_name;
            }
            set
            {
                // Null is accepted here, unlike the MachineName and HostName properties of the
                // element classes.
                _computerinfo.sv101_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Comment
        {
            get
            {
                return _computerinfo.sv101_comment;
            }
            set
            {
                _computerinfo.sv101_comment = value;
            }
        }

        /// <summary>
        /// Gets or sets the version major.
        /// </summary>
        /// <value>The version major.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int VersionMajor
        {
            get
            {
                return _computerinfo.sv101_version_major;
            }
            set
            {
                _computerinfo.sv101_version_major = value;
            }
        }

        /// <summary>
        /// Gets or sets the version minor.
        /// </summary>
        /// <value>The version minor.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int VersionMinor
        {
            get
            {
                return _computerinfo.sv101_version_minor;
            }
            set
            {
                _computerinfo.sv101_version_minor = value;
            }
        }
    }
}

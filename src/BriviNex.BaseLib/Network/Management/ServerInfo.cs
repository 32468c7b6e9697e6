using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network.Management
{
    /// <summary>
    /// A class containing properties of a computer that can be got or set.
    /// The underlying data type in win32 is defined by structure
    /// SERVER_INFO_101,
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/netmgmt/netmgmt/server_info_101.asp
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ServerInfo
    {
        /// <summary>
        /// Kept as a copy of the native structure, so the setters below change only this object,
        /// never the enumeration buffer.
        /// </summary>
        private SERVER_INFO_101 _computerinfo;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ServerInfo()
            : this(new SERVER_INFO_101())
        {
        }

        /// <summary>
        /// Creates an entry that carries only a name, as used for simulated data; comment and
        /// version stay at their defaults.
        /// </summary>
        public ServerInfo([CanBeNull] string name)
            : this()
        {
            Name = name;
        }

        internal ServerInfo(SERVER_INFO_101 info)
        {
            // The struct is copied by value, so later changes to the caller's variable do not
            // affect this instance.
            _computerinfo = info;
        }

        /// <summary>
        /// The server name.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _computerinfo.sv101_name; }
            set { _computerinfo.sv101_name = value; }
        }

        /// <summary>
        /// Server's comment
        /// </summary>
        [CanBeNull]
        public string Comment
        {
            get { return _computerinfo.sv101_comment; }
            set { _computerinfo.sv101_comment = value; }
        }

        /// <summary>
        /// Version major, an integer.
        /// </summary>
        public int VersionMajor
        {
            get { return _computerinfo.sv101_version_major; }
            set { _computerinfo.sv101_version_major = value; }
        }

        /// <summary>
        /// Version minor, an integer.
        /// </summary>
        public int VersionMinor
        {
            get { return _computerinfo.sv101_version_minor; }
            set { _computerinfo.sv101_version_minor = value; }
        }
    }
}

// The constructors of DAClassRegistration (called by its Clone, by the DA class registration dialog and by
// EasyDAServer).
using BriviNex.BaseLib.ComInterop.Database;

namespace BriviNex.EasyOpc.DataAccess
{
    public partial class DAClassRegistration
    {
        public DAClassRegistration()
            : this(DefaultClsid)
        {
        }

        public DAClassRegistration([NotNull] DAClassRegistration classRegistration)
            : base(classRegistration.PassThroughNonNull(nameof(classRegistration)))
        {
            _vendor = classRegistration.Vendor;
        }

        public DAClassRegistration(Guid clsid)
            : this(clsid, DefaultProgId, DefaultVersionIndependentProgId)
        {
        }

        /// <summary>
        /// A registration of the given class with the OPC-DA server categories (<see cref="DefaultImplementedCategories"/>)
        /// and no vendor.
        /// </summary>
        public DAClassRegistration(Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId)
            : base(clsid, progId, versionIndependentProgId, DefaultImplementedCategories)
        {
            _vendor = DefaultVendor;
        }
    }
}

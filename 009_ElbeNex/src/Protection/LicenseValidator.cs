// Stand-in for the protector's licence validator (outside code, absent): it validates nothing and
// grants nothing.
namespace vYVHLOZrWdehgyebvdP
{
    internal class LicenseValidator
    {
        internal bool IsValid { get { return false; } }

        internal LicenseValidator(bool online) { }
    }
}

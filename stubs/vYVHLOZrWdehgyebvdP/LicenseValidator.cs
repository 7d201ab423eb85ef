// Stand-in for the protector's licence validator (outside code, absent): it validates nothing and
// grants nothing.
namespace vYVHLOZrWdehgyebvdP
{
    public class LicenseValidator
    {
        public bool IsValid { get { return false; } }

        public LicenseValidator(bool online) { }
    }
}

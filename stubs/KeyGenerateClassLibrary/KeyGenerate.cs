// Stand-in for KeyGenerateClassLibrary.KeyGenerate, the licence-key checker the plug-ins call.
// A licence check: it never accepts a key and makes none.
using System;

namespace KeyGenerateClassLibrary
{
    public partial class KeyGenerate
    {
        public bool Is_Registered(string productKey, string userName, string companyName, string key) { return false; }

        public bool Check_Register_Key(string systemId, string userName, string key) { return false; }

        // Identifies this machine for the registration form.
        public string Get_System_ID() { return Environment.MachineName; }
    }
}

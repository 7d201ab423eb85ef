// Stand-in for the SOAP proxy HEM_SERVER2.HEMService1 of the server-side table scan. The server is a
// host not rebuilt here: the stand-in answers nothing (an empty reply, which the scanner reads as no tables).
namespace HEM_SERVER2
{
    public class HEMService1
    {
        public string ScanIPV4(string password, string[] stakes, bool holdem, bool omahaHiLo, bool omaha, bool pl, bool nl, bool fl,
            bool headsup, bool shorthanded, bool fullring, bool ante, bool cap, bool deep, bool speed, bool jackpot,
            bool shallow, bool defaultTables, bool flag, string user, bool usd, bool euro, bool gbp)
        {
            return "";
        }
    }
}

// Stand-in for TSCustomControls.EnhancedWebBrowser (an outside WebBrowser with a proxy setting); kept
// in this assembly under the namespace the code uses. Under Mono the WebBrowser renders nothing.
using System.Windows.Forms;

namespace TSCustomControls
{
    internal class EnhancedWebBrowser : WebBrowser
    {
        /// <summary>The proxy the page requests go through; null uses the system setting.</summary>
        public string ProxyServer { get; set; }
    }
}

// Stand-in for TSCustomControls.EnhancedWebBrowser (an outside WebBrowser with a proxy setting).
// Under Mono the WebBrowser renders nothing.
using System.Windows.Forms;

namespace TSCustomControls
{
    public class EnhancedWebBrowser : WebBrowser
    {
        /// <summary>The proxy the page requests go through; null uses the system setting.</summary>
        public string ProxyServer { get; set; }
    }
}

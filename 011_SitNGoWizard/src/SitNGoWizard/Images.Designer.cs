#pragma warning disable 1591

namespace SitNGoWizard {
    /// <summary>
    ///   ã¹ãã­ãã³ã°ããã¢ãã¼ã¹ ãªã½ã¼ã¹ ã¯ã©ã¹ã§ã...
    /// </summary>
    // ãã®ã¯ã©ã¹ã¯ StronglyTypedResourceBuilder ã¯ã©ã¹ã«ãã
    // ResGen ãã¾ãã¯ Visual Studio ã®ãããªãç¨ã«ã¯ã©ã¹ãªã½ã¼ã¹ãä½ææãé¢æ°ãä½ç½®ãæ¿å¥ãã¾ã...
    // ãã¤ãã³ã¯ã½ã¼ã¹ãä½ãç´ãå¿è¦ãããå ´åãç¨ã«ãªã½ã¼ã¹å½åã®å¤æ´ãæ¯æ´ãã¦
    // ResGen ãç¹å¥ãªã¹ã¤ãã§å®è¡ããã VBC ãåå®è¡ãã¦ãã ãã...
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }

        /// <summary>
        ///   ãã®ã¯ã©ã¹ã«ãã£ã¦ä½¿ç¨ããã­ãã·ã£ã¯ã¼ã¹ ãã¼ãåãè¿ãã¾ãã...
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SitNGoWizard.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   ãã®ã¹ãã­ãã³ã°ããã¢ãã¼ã¹ ã¯ã©ã¹ãä½¿ç¨ããã¹ã¦ã®ãªã½ã¼ã¹ã«ã¤ãã¦
        ///   ç¾å¨ã¹ã¬ããã® CurrentUICulture ãã­ããã£ãªã¼ãªã¼ãã¼ã©ã¤ãã...
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap chips1 {
            get {
                object obj = ResourceManager.GetObject("chips1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips10 {
            get {
                object obj = ResourceManager.GetObject("chips10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips100 {
            get {
                object obj = ResourceManager.GetObject("chips100", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips1000 {
            get {
                object obj = ResourceManager.GetObject("chips1000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips10000 {
            get {
                object obj = ResourceManager.GetObject("chips10000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips100000 {
            get {
                object obj = ResourceManager.GetObject("chips100000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips1000000 {
            get {
                object obj = ResourceManager.GetObject("chips1000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips15 {
            get {
                object obj = ResourceManager.GetObject("chips15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips2 {
            get {
                object obj = ResourceManager.GetObject("chips2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips20 {
            get {
                object obj = ResourceManager.GetObject("chips20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips200 {
            get {
                object obj = ResourceManager.GetObject("chips200", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips2000 {
            get {
                object obj = ResourceManager.GetObject("chips2000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips20000 {
            get {
                object obj = ResourceManager.GetObject("chips20000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips200000 {
            get {
                object obj = ResourceManager.GetObject("chips200000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips2000000 {
            get {
                object obj = ResourceManager.GetObject("chips2000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips25 {
            get {
                object obj = ResourceManager.GetObject("chips25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips3 {
            get {
                object obj = ResourceManager.GetObject("chips3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips30 {
            get {
                object obj = ResourceManager.GetObject("chips30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips300 {
            get {
                object obj = ResourceManager.GetObject("chips300", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips3000 {
            get {
                object obj = ResourceManager.GetObject("chips3000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips30000 {
            get {
                object obj = ResourceManager.GetObject("chips30000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips300000 {
            get {
                object obj = ResourceManager.GetObject("chips300000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips3000000 {
            get {
                object obj = ResourceManager.GetObject("chips3000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips35 {
            get {
                object obj = ResourceManager.GetObject("chips35", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips4 {
            get {
                object obj = ResourceManager.GetObject("chips4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips40 {
            get {
                object obj = ResourceManager.GetObject("chips40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips400 {
            get {
                object obj = ResourceManager.GetObject("chips400", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips4000 {
            get {
                object obj = ResourceManager.GetObject("chips4000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips40000 {
            get {
                object obj = ResourceManager.GetObject("chips40000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips400000 {
            get {
                object obj = ResourceManager.GetObject("chips400000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips4000000 {
            get {
                object obj = ResourceManager.GetObject("chips4000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips45 {
            get {
                object obj = ResourceManager.GetObject("chips45", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips5 {
            get {
                object obj = ResourceManager.GetObject("chips5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips50 {
            get {
                object obj = ResourceManager.GetObject("chips50", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips500 {
            get {
                object obj = ResourceManager.GetObject("chips500", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips5000 {
            get {
                object obj = ResourceManager.GetObject("chips5000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips50000 {
            get {
                object obj = ResourceManager.GetObject("chips50000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips500000 {
            get {
                object obj = ResourceManager.GetObject("chips500000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips5000000 {
            get {
                object obj = ResourceManager.GetObject("chips5000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips55 {
            get {
                object obj = ResourceManager.GetObject("chips55", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips6 {
            get {
                object obj = ResourceManager.GetObject("chips6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips60 {
            get {
                object obj = ResourceManager.GetObject("chips60", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips600 {
            get {
                object obj = ResourceManager.GetObject("chips600", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips6000 {
            get {
                object obj = ResourceManager.GetObject("chips6000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips60000 {
            get {
                object obj = ResourceManager.GetObject("chips60000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips600000 {
            get {
                object obj = ResourceManager.GetObject("chips600000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips6000000 {
            get {
                object obj = ResourceManager.GetObject("chips6000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips65 {
            get {
                object obj = ResourceManager.GetObject("chips65", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips7 {
            get {
                object obj = ResourceManager.GetObject("chips7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips70 {
            get {
                object obj = ResourceManager.GetObject("chips70", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips700 {
            get {
                object obj = ResourceManager.GetObject("chips700", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips7000 {
            get {
                object obj = ResourceManager.GetObject("chips7000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips70000 {
            get {
                object obj = ResourceManager.GetObject("chips70000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips700000 {
            get {
                object obj = ResourceManager.GetObject("chips700000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips7000000 {
            get {
                object obj = ResourceManager.GetObject("chips7000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips75 {
            get {
                object obj = ResourceManager.GetObject("chips75", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips8 {
            get {
                object obj = ResourceManager.GetObject("chips8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips80 {
            get {
                object obj = ResourceManager.GetObject("chips80", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips800 {
            get {
                object obj = ResourceManager.GetObject("chips800", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips8000 {
            get {
                object obj = ResourceManager.GetObject("chips8000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips80000 {
            get {
                object obj = ResourceManager.GetObject("chips80000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips800000 {
            get {
                object obj = ResourceManager.GetObject("chips800000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips8000000 {
            get {
                object obj = ResourceManager.GetObject("chips8000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips85 {
            get {
                object obj = ResourceManager.GetObject("chips85", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips9 {
            get {
                object obj = ResourceManager.GetObject("chips9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips90 {
            get {
                object obj = ResourceManager.GetObject("chips90", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips900 {
            get {
                object obj = ResourceManager.GetObject("chips900", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips9000 {
            get {
                object obj = ResourceManager.GetObject("chips9000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips90000 {
            get {
                object obj = ResourceManager.GetObject("chips90000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips900000 {
            get {
                object obj = ResourceManager.GetObject("chips900000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips9000000 {
            get {
                object obj = ResourceManager.GetObject("chips9000000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap chips95 {
            get {
                object obj = ResourceManager.GetObject("chips95", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591

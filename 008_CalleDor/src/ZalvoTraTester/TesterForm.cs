/*
 * Tester form. Its constructor sets b empty, ayh true and ayi null, then calls LoadTester, which
 * therefore sees those values.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace ZalvoTraTester
{
    internal partial class TesterForm : Form
    {
        public TesterForm()
        {
            b = "";
            ayh = true;
            ayi = null;
            this.LoadTester();
        }
    }
}

/*
 * User control whose InitSimple method has an empty body, so calling it has no effect.
 */
using System.Windows.Forms;
using ZedGraph;

using CalleDor._5Limit;
using GlassButtonControl;

namespace CalleDor.Forms
{
    class UCStep3 : UserControl
    {
        public void InitSimple()
        {
        }
    }
}

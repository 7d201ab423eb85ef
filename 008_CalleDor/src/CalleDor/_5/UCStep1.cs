/*
 * ResetAllSteps is private, so only this control calls it. It calls c on UCStep4.pu, then c on
 * UCStep5.lj, then d on UCStep6.hi, always in that fixed order.
 */
using System.Windows.Forms;
using CalleDor._5Limit;
using ZedGraph;

using CalleDor._5;
using DotNetBarLM;

namespace CalleDor._5
{
    class UCStep1 : UserControl
    {
        private void ResetAllSteps()
        {
            UCStep4.pu.c();
            UCStep5.lj.c();
            UCStep6.hi.d();
        }
    }
}

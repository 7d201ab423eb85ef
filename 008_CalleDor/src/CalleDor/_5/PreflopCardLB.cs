/*
 * Label subclass whose constructor only sets b to false and calls no setup method.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class PreflopCardLB : Label
    {
        public PreflopCardLB()
        {
            this.b = false;

        }
    }
}

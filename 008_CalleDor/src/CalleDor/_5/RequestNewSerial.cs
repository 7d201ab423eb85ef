/*
 * Serial request form. Its constructor sets b to null first and then calls a, so a always starts
 * with b empty.
 */
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using CalleDor._5;
using KeyGenerateClassLibrary;

namespace CalleDor._5
{
    partial class RequestNewSerial : Form
    {
        public RequestNewSerial()
        {
            b = null;
            a();
        }
    }
}

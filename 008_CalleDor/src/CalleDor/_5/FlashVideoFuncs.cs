/*
 * Declares no fields or methods, so it carries no state or behaviour of its own.
 */
using CalleDor.Forms;
using CalleDor._5Limit;

namespace CalleDor._5
{
    class FlashVideoFuncs
    {
    }
}

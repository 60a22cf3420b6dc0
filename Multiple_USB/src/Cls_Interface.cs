/*
 * Factory entry point that builds a new Multiple_USB control; each Create call returns a separate
 * instance.
 */
#region

using System.IO.Ports;
using System.Windows.Forms;
using eDriver_IO;
using TWControl;

#endregion

namespace Multiple_USB
{
    internal class Cls_Interface
    {
        public static Multiple_USB Create()
        {
            var Multiple_USB = new Multiple_USB();
            return Multiple_USB;
        }
    } //Class
} //Namespace

using System;
using System.Management;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// One Win32_USBControllerDevice association: the controller (Antecedent) and the plugged
    /// device (Dependent), as WMI object paths with their backslashes still escaped, for example
    /// Dependent = USB\\VID_xxxx&amp;PID_yyyy\\serial.
    /// </summary>
    public struct USBControllerDevice
    {
        public string Antecedent;
        public string Dependent;
    }

    /// <summary>
    /// Watches USB plug-in and plug-out through WMI (creation and deletion events of
    /// Win32_USBControllerDevice).
    /// </summary>
    public class USB
    {
        private ManagementEventWatcher insertWatcher = null;
        private ManagementEventWatcher removeWatcher = null;

        /// <summary>
        /// Starts the two watchers, polling within the given interval. Returns false when WMI
        /// refuses them; the program then runs without detection.
        /// </summary>
        public bool AddUSBEventWatcher(EventArrivedEventHandler usbInsertHandler, EventArrivedEventHandler usbRemoveHandler, TimeSpan withinInterval)
        {
            try
            {
                ManagementScope Scope = new ManagementScope("root\\CIMV2");
                Scope.Options.EnablePrivileges = true;

                if (usbInsertHandler != null)
                {
                    WqlEventQuery InsertQuery = new WqlEventQuery("__InstanceCreationEvent", withinInterval,
                        "TargetInstance isa 'Win32_USBControllerDevice'");
                    insertWatcher = new ManagementEventWatcher(Scope, InsertQuery);
                    insertWatcher.EventArrived += usbInsertHandler;
                    insertWatcher.Start();
                }

                if (usbRemoveHandler != null)
                {
                    WqlEventQuery RemoveQuery = new WqlEventQuery("__InstanceDeletionEvent", withinInterval,
                        "TargetInstance isa 'Win32_USBControllerDevice'");
                    removeWatcher = new ManagementEventWatcher(Scope, RemoveQuery);
                    removeWatcher.EventArrived += usbRemoveHandler;
                    removeWatcher.Start();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The device of a creation or deletion event; none when the event is of another class.
        /// </summary>
        public static USBControllerDevice[] WhoUSBControllerDevice(EventArrivedEventArgs e)
        {
            ManagementBaseObject mbo = e.NewEvent["TargetInstance"] as ManagementBaseObject;
            if (mbo != null && mbo.ClassPath.ClassName == "Win32_USBControllerDevice")
            {
                // "Win32_PnPEntity.DeviceID=\"USB\\\\VID...\"" keeps the part after '='.
                USBControllerDevice device;
                device.Antecedent = (mbo["Antecedent"] as string).Replace("\"", string.Empty).Split(new char[] { '=' })[1];
                device.Dependent = (mbo["Dependent"] as string).Replace("\"", string.Empty).Split(new char[] { '=' })[1];
                return new USBControllerDevice[] { device };
            }
            return new USBControllerDevice[0];
        }
    }
}

using System;

namespace USH_Managed
{
    /// <summary>
    /// What the WMI provider reads from the device, each member in a session of its own.
    /// </summary>
    public class API
    {
        // The size of the device status text of cv_get_status type 0; stubs/cv.c names the same.
        const int StatusTextSize = 4096;

        public static string ush_ver
        {
            get { return ReadText(true); }
        }

        public static string device_status
        {
            get { return ReadText(false); }
        }

        public static unsafe bool CvIsTpmPresent()
        {
            uint present = 0;
            if (!Module1.TryOpenSession())
                return false;
            var status = Module1.cv_get_status(Module1.GetActiveHandle(), 1, &present);
            Module1.CloseActiveSession();
            return status == 0 && present != 0;
        }

        static unsafe string ReadText(bool version)
        {
            var buffer = stackalloc byte[StatusTextSize];
            if (!Module1.TryOpenSession())
                return string.Empty;
            var handle = Module1.GetActiveHandle();
            var status = version
                ? Module1.cv_get_ush_ver(handle, StatusTextSize, buffer)
                : Module1.cv_get_status(handle, 0, buffer);
            Module1.CloseActiveSession();
            return status == 0 ? new string((sbyte*)buffer) : string.Empty;
        }
    }
}

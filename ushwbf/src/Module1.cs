/*
 * Command-line tool that turns one device feature on or off. It parses the options, opens a
 * session, calls EnableFeatures or DisableFeatures with 0x400, closes the session, and reports the
 * result unless -s is given. gCvHandle carries the open handle to GetActiveHandle, which API also
 * uses.
 */
using System;

internal partial class Module1
{
    internal static uint gCvHandle;

    internal static uint gUshReturnCode;

    /// <summary>
    /// Opens a session with zeroed app, user and passphrase values. gCvHandle is replaced only on
    /// success, so a failure leaves the old handle in place.
    /// </summary>
    internal static unsafe uint OpenCvSession(bool flag)
    {
        var appId = new td_cv_app_id();
        var userId = new td_cv_user_id();
        var passphrase = new td_cv_obj_value_passphrase();
        uint handle = 0;
        var status = cv_open(flag ? 1U : 0U, &appId, &userId, &passphrase, &handle);
        if (status == 0)
            gCvHandle = handle;
        return status;
    }

    internal static uint GetActiveHandle()
    {
        return gCvHandle;
    }

    internal static int Main(string[] args)
    {
        var silent = false;
        bool? enable = null;
        // Options are read in order: -h or an unknown option returns at once, and the last -en or
        // -dis wins.
        foreach (var arg in args)
        {
            switch (arg)
            {
                case "-h":
                    Usage();
                    return 0;
                case "-s":
                    silent = true;
                    break;
                case "-en":
                    enable = true;
                    break;
                case "-dis":
                    enable = false;
                    break;
                default:
                    Usage();
                    return 1;
            }
        }
        if (enable == null)
        {
            Usage();
            return 1;
        }

        var name = enable.Value ? "enable" : "disable";
        if (!TryOpenSession())
        {
            if (!silent)
                Console.WriteLine("ushwbf: failed to open a USH session, error 0x{0:X}", GetUshReturnCode());
            return 1;
        }
        var done = enable.Value ? EnableFeatures(0x400) : DisableFeatures(0x400);
        // The session is closed whether the feature call succeeded or not.
        CloseActiveSession();
        if (!silent)
        {
            if (done)
                Console.WriteLine("ushwbf: WBF {0}d", name);
            else
                Console.WriteLine("ushwbf: failed to {0} WBF, error 0x{1:X}", name, GetUshReturnCode());
        }
        return done ? 0 : 1;
    }
}

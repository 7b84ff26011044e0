/*
 * Tests the provider's classes by pointing CV_DEVICE at a temporary folder and writing the text
 * files that stand for the device into it. Each test writes its own ush_ver, status and tpm files,
 * then reads the results through Welnelor_USHProperties.Bind or CVVersionsProvider.Enumerate, as
 * the example program does.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using USHProvider;
using Xunit;

// Reads the provider's classes as the example does, on a device folder that each test writes.
public class ProviderTests : IDisposable
{
    /// <summary>
    /// A fresh random name per test instance, so tests never see each other's device files.
    /// </summary>
    readonly string device = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ProviderTests()
    {
        // Only sets the variable; the folder exists only after Device runs, which the no-device
        // test relies on.
        Environment.SetEnvironmentVariable("CV_DEVICE", device);
    }

    public void Dispose()
    {
        // The existence check is needed because BindWithoutDeviceKeepsTheDefaults never creates
        // the folder.
        if (Directory.Exists(device))
            Directory.Delete(device, true);
    }

    void Device(string ushVer, string status, string tpm)
    {
        Directory.CreateDirectory(device);
        File.WriteAllText(Path.Combine(device, "ush_ver"), ushVer);
        File.WriteAllText(Path.Combine(device, "status"), status);
        File.WriteAllText(Path.Combine(device, "tpm"), tpm);
    }

    [Fact]
    public void BindParsesEachVersionAndStatusName()
    {
        Device(string.Join("\n",
                "USH_USBD_PID:05804", "USH_CHIP_SUB_VER:0003", "USH_CUST_ID:0000", "USH_CHIPID:5882023",
                "USH_REL_UPGRADE_VER:04021234", "USH_CV_VER:0102030A", "USH_TPM_VER:01020304",
                "USH_CCID_VER:0A0B0C0D", "USH_UPEK_FP1_VER:1A", "USH_FP_UPEK_TCS4_VER:2C",
                "USH_FP_VALIDITY_5111_VER:0102000A", "USH_AT_FP0_VER:FF010203", "USH_FP_AT_266x_VER:00040506",
                "USH_AT_FP5_VER:00050607", "USH_HID_VER:0102000A", "USH_DP_VER_LOWER:00030004",
                "USH_DP_VER:1", "USH_DP_VER_UPPER:00010002", "USH_SYS_ID:5", ""),
            string.Join("\n",
                "USH_PRESENT:True", "USH_MODE:007:1", "RFID_PRESENT:true", "RFID_LOCKED:True", "RFID_ENABLED:1",
                "SC_PRESENT:True", "SC_ENABLED:False", "FP_PRESENT:True", "FP_ENABLED:True",
                "FP_VENDOR:0483", "FP_DEVID:0000", ""),
            "1");

        var p = Welnelor_USHProperties.Bind();

        Assert.Equal(
            new object[] { "VID_0A5C&PID_5804", 3, "0", "B0", "4.2.1234", "1.2.3.10", "1.2.3.4", "10.11.12.13",
                26, 44, "1.2.10", "8.1.2.3", "8.1.2.3", "9.4.5.6", "10.5.6.7", "Release 1.2 (build 10)", "1.2.3.4", true },
            new object[] { p.USHHWID, p.ChipID, p.CustomerID, p.ChipStepping, p.USHFWVersion, p.CVVersion, p.TPMVersion,
                p.CCIDVersion, p.UpekTCS1LibVer, p.UpekTCS4LibVer, p.ValidityLibVer, p.Authentec2810LibVer,
                p.Authentec2550LibVer, p.Authentec2660LibVer, p.Authentec1660LibVer, p.HIDLibVer, p.DigitalPersonaLibVer,
                p.USHOnModule });
        Assert.Equal(
            new object[] { true, "7:1", false, true, false, true, false, true, true, "483", "0", true },
            new object[] { p.USHPresent, p.USHMode, p.CLSCPresent, p.CLSCLocked, p.CLSCEnabled, p.SCPresent,
                p.SCEnabled, p.FPPresent, p.FPEnabled, p.FPVendor, p.FPDevID, p.TPMPresent });
    }

    [Fact]
    public void BindWithoutBothDigitalPersonaHalvesSaysUnknown()
    {
        // The lower Digital Persona half is missing, so that version reads "unknown". SYS_ID 4
        // gives a module value of false, and tpm "0" gives false.
        Device("USH_DP_VER_UPPER:00010002\nUSH_DP_VER:1\nUSH_SYS_ID:4\n", "", "0");

        var p = Welnelor_USHProperties.Bind();

        Assert.Equal("unknown", p.DigitalPersonaLibVer);
        Assert.False(p.USHOnModule);
        Assert.False(p.TPMPresent);
    }

    [Fact]
    public void BindWithoutDeviceKeepsTheDefaults()
    {
        var p = Welnelor_USHProperties.Bind();

        Assert.Equal(new object[] { false, false, null, null, 0, null },
            new object[] { p.TPMPresent, p.USHPresent, p.USHMode, p.CVVersion, p.ChipID, p.DigitalPersonaLibVer });
    }

    [Fact]
    public void EnumerateGivesOneInstancePerLineVersionsFirst()
    {
        // Blank lines are skipped. "A:B:C" splits only at its first colon. A line with no colon
        // gets the value "not initialized", and ":X" gives an empty name. The ush_ver lines come
        // before the status lines.
        Device("USH_CV_VER:0102030A\n\nA:B:C\n", "NOCOLON\n:X\n", "0");

        var instances = CVVersionsProvider.Enumerate().Cast<CVVersionsProvider>()
            .Select(v => v.Name + "=" + v.Value).ToArray();
        // Counts the Trace listeners before a second full enumeration. The second enumeration must
        // leave that count unchanged.
        var listeners = Trace.Listeners.Count;
        // Cast and ToArray force the lazy sequence to run to its end.
        CVVersionsProvider.Enumerate().Cast<object>().ToArray();

        Assert.Equal(new[] { "USH_CV_VER=0102030A", "A=B:C", "NOCOLON=not initialized", "=X" }, instances);
        Assert.Equal(listeners, Trace.Listeners.Count);
    }
}

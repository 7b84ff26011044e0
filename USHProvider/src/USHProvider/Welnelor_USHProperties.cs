/*
 * Exposes one WMI singleton that reports presence flags, a mode and component version strings read
 * through API. Bind fills a new object: it reads the TPM flag, then walks the newline-separated
 * KEY:value text of API.ush_ver, switching on each key to decode version fields, then walks
 * API.device_status the same way for presence, enable and vendor values. The two DigitalPersona
 * halves are gathered during the first walk and joined only after it ends. Unmatched keys are
 * ignored, and a field whose key never appears keeps its default of false, zero or null.
 */
using System;
using System.Management.Instrumentation;
using System.Diagnostics;

using USH_Managed;

namespace USHProvider
{
    /// <summary>
    /// Welnelor_USHProperties is a singleton instance.
    /// The singleton instance attribute is used to indicate that
    /// one and only one instance of that instance exists always.
    /// By definition field values are static.
    /// </summary>
    [ManagementEntity(Singleton = true)]
    public class Welnelor_USHProperties
    {
        public Welnelor_USHProperties()
        {
        }

        /// <summary>
        /// Set from USH_PRESENT in the device status, and true only when the value text is exactly
        /// "True", so "true" or "1" give false.
        /// </summary>
        [ManagementProbe] public bool USHPresent;
        [ManagementProbe] public string USHMode;
        [ManagementProbe] public bool CLSCPresent;
        [ManagementProbe] public bool CLSCLocked;
        [ManagementProbe] public bool CLSCEnabled;
        [ManagementProbe] public bool SCPresent;
        [ManagementProbe] public bool SCEnabled;
        [ManagementProbe] public bool FPPresent;
        [ManagementProbe] public bool FPEnabled;
        [ManagementProbe] public string FPVendor;
        [ManagementProbe] public string FPDevID;
        [ManagementProbe] public bool TPMPresent;
        [ManagementProbe] public bool USHOnModule;
        [ManagementProbe] public string USHHWID;
        /// <summary>
        /// Decoded as a decimal number from USH_CHIP_SUB_VER after its leading zeros are stripped,
        /// not from USH_CHIPID.
        /// </summary>
        [ManagementProbe] public int ChipID;
        [ManagementProbe] public string ChipStepping;
        [ManagementProbe] public string CustomerID;
        [ManagementProbe] public string USHFWVersion;
        [ManagementProbe] public string CVVersion;
        [ManagementProbe] public string TPMVersion;
        [ManagementProbe] public string CCIDVersion;
        [ManagementProbe] public string ValidityLibVer;
        /// <summary>
        /// Holds the whole raw hex value as an integer, so "00000105" becomes 261, not a dotted
        /// version.
        /// </summary>
        [ManagementProbe] public int UpekTCS1LibVer;
        [ManagementProbe] public int UpekTCS4LibVer;
        [ManagementProbe] public string Authentec2810LibVer;
        /// <summary>
        /// Only ever assigned together with Authentec2810LibVer, so the two hold the same text.
        /// </summary>
        [ManagementProbe] public string Authentec2550LibVer;
        [ManagementProbe] public string Authentec1660LibVer;
        [ManagementProbe] public string Authentec2660LibVer;
        [ManagementProbe] public string HIDLibVer;
        /// <summary>
        /// Either "unknown" or the joined upper and lower halves, decided by the check after the
        /// first loop.
        /// </summary>
        [ManagementProbe] public string DigitalPersonaLibVer;
        /// <summary>
        /// Called by the instrumentation layer to obtain the singleton; each call builds and
        /// returns a new object from the current API values instead of reusing an earlier one.
        /// </summary>
        [ManagementBind] public static Welnelor_USHProperties Bind()
        {
            var prop = new Welnelor_USHProperties();
            var buffer = string.Empty;
            // Filled by the USH_DP_VER_UPPER and USH_DP_VER_LOWER cases and read only after the
            // loop, so those two lines may come in either order.
            var dpVerUpper = string.Empty;
            var dpVerLower = string.Empty;

            ///////////////////////////////////////////
            // ush_get_special_status
            ///////////////////////////////////////////
            prop.TPMPresent = API.CvIsTpmPresent();

            ///////////////////////////////////////////
            // ush_ver_get
            ///////////////////////////////////////////
            buffer = API.ush_ver;
            // Scratch parts shared by the version cases below; each case assigns every part it
            // formats before using it.
            int m_major, m_minor, m_tweak, m_build;
            String[] each_line;

            // USH_CHIP_SUB_VER, USH_CUST_ID, 
            // USH_FW_VER, USH_CV_VER, USH_TPM_VER, 
            // USH_CCID_VER, 
            // USH_UPEK_FP1_VER, USH_FP_UPEK_TCS1_VER, USH_FP_UPEK_TCS4_VER, 
            // USH_AT_FP0_VER, USH_FP_AT_2810_2550_VER, USH_AT_FP4_VER, USH_FP_AT_266x_VER, 
            // USH_AT_FP5_VER, USH_FP_AT_166x_VER, USH_CSR_FP6_VER, USH_FP_CSR_2500_VER
            // USH_HID_VER, USH_DP_VER, USH_VALIDITY_FP3_VER, USH_FP_VALIDITY_5111_VER
            foreach (var entries in buffer.Split(new Char[] { '\n' }))
            {
                // Limit 2 keeps any further colons inside the value. Each non-empty line must
                // contain a colon, otherwise each_line[1] throws IndexOutOfRangeException out of
                // Bind.
                each_line = entries.Split(new Char[] { ':' }, 2);
                // Skips blank pieces, such as the empty one after a trailing newline.
                if (each_line[0].Length > 0)
                {
                    // A string argument gets no padding from this format, so the result is the
                    // value with its leading zeros removed: "000120" becomes "120" and "0000"
                    // becomes an empty string.
                    string each_value = string.Format("{0:D10}", each_line[1].TrimStart(new Char[] { '0' }));
                    // An all-zero value would otherwise be empty and make Convert.ToInt32 throw in
                    // cases such as USH_CHIP_SUB_VER; "0" keeps it numeric.
                    if (each_value.Length == 0)
                    {
                        each_value = "0";
                    }

                    // Some cases read each_value, the trimmed text, and others read each_line[1],
                    // the raw text, because the fixed-position Substring calls need the leading
                    // zeros kept.
                    switch (each_line[0])
                    {
                        case "USH_USBD_PID":
                            // Uses the trimmed text, so a value of "0A12" gives
                            // "VID_0A5C&PID_A12".
                            prop.USHHWID = string.Format("VID_0A5C&PID_{0}", each_value);
                            break;
                        case "USH_CHIP_SUB_VER":
                            prop.ChipID = Convert.ToInt32(each_value);
                            break;
                        case "USH_CUST_ID":
                            prop.CustomerID = each_value;
                            break;
                        case "USH_CHIPID":
                            // The ASIC ID scheme changed; follow ReduceCode() and ComputeChipRev() to do the same thing here
                            int nProdID = Convert.ToInt32(each_line[1].Substring(5, 1));
                            // The raw value needs a decimal digit at index 5, which is offset by 9
                            // and printed as hex with a trailing zero: digit 3 gives 12, shown as
                            // "C0", and digit 7 gives 16, shown as "100".
                            prop.ChipStepping = string.Format("{0:X}0", nProdID + 9);
                            break;
                        ////////////////////////////////////////
                        // USH_FW_VER
                        ////////////////////////////////////////
                        case "USH_REL_UPGRADE_VER":
                            // The raw value is read as two decimal digit pairs and then a group of
                            // four, so "01020034" gives "1.2.34"; leading zeros drop out of each
                            // part.
                            m_major = Convert.ToInt32(each_line[1].Substring(0, 2));
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2));
                            m_build = Convert.ToInt32(each_line[1].Substring(4, 4));
                            prop.USHFWVersion = string.Format("{0}.{1}.{2}", m_major, m_minor, m_build);
                            break;
                        ////////////////////////////////////////
                        // USH_CV_VER
                        ////////////////////////////////////////
                        case "USH_CV_VER":
                            {
                                m_major = Convert.ToInt32(each_line[1].Substring(0, 2), 16);
                                m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                                m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2), 16);
                                m_build = Convert.ToInt32(each_line[1].Substring(6, 2), 16);
                                prop.CVVersion = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            }
                            break;
                        ////////////////////////////////////////
                        // USH_TPM_VER
                        ////////////////////////////////////////
                        case "USH_TPM_VER":
                            {
                                m_major = Convert.ToInt32(each_line[1].Substring(0, 2));
                                m_minor = Convert.ToInt32(each_line[1].Substring(2, 2));
                                m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2));
                                m_build = Convert.ToInt32(each_line[1].Substring(6, 2));
                                prop.TPMVersion = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            }
                            break;
                        ////////////////////////////////////////
                        // USH_CCID_VER
                        ////////////////////////////////////////
                        case "USH_CCID_VER":
                            {
                                // Hex byte pairs, decoded as in USH_CV_VER.
                                m_major = Convert.ToInt32(each_line[1].Substring(0, 2), 16);
                                m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                                m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2), 16);
                                m_build = Convert.ToInt32(each_line[1].Substring(6, 2), 16);
                                prop.CCIDVersion = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            }
                            break;
                        case "USH_UPEK_FP1_VER":
                        case "USH_FP_UPEK_TCS1_VER":
                            // Both key spellings set the same field; the whole raw value is parsed
                            // as one hex number.
                            prop.UpekTCS1LibVer = Convert.ToInt32(each_line[1], 16);
                            break;
                        case "USH_FP_UPEK_TCS4_VER":
                            prop.UpekTCS4LibVer = Convert.ToInt32(each_line[1], 16);
                            break;
                        // Validity 
                        case "USH_VALIDITY_FP3_VER":
                        case "USH_FP_VALIDITY_5111_VER":
                            // Two hex bytes followed by a four-digit hex build: "0102000A" gives
                            // "1.2.10".
                            m_major = Convert.ToInt32(each_line[1].Substring(0, 2), 16);
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                            m_build = Convert.ToInt32(each_line[1].Substring(4, 4), 16);
                            prop.ValidityLibVer = string.Format("{0}.{1}.{2}", m_major, m_minor, m_build);
                            break;
                        // Authentec
                        case "USH_AT_FP0_VER":
                        case "USH_FP_AT_2810_2550_VER":
                            m_major = 8;
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                            m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2), 16);
                            m_build = Convert.ToInt32(each_line[1].Substring(6, 2), 16);
                            prop.Authentec2810LibVer = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            prop.Authentec2550LibVer = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            Trace.WriteLine(string.Format("Authentec2810LibVer: {0}", prop.Authentec2810LibVer));
                            break;
                        case "USH_AT_FP4_VER":
                        case "USH_FP_AT_266x_VER":
                            // Same layout as the case above, with major 9.
                            m_major = 9;
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                            m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2), 16);
                            m_build = Convert.ToInt32(each_line[1].Substring(6, 2), 16);
                            prop.Authentec2660LibVer = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            break;
                        case "USH_AT_FP5_VER":
                        case "USH_FP_AT_166x_VER":
                            m_major = 10;
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                            m_tweak = Convert.ToInt32(each_line[1].Substring(4, 2), 16);
                            m_build = Convert.ToInt32(each_line[1].Substring(6, 2), 16);
                            prop.Authentec1660LibVer = string.Format("{0}.{1}.{2}.{3}", m_major, m_minor, m_tweak, m_build);
                            break;
                        // HID
                        case "USH_HID_VER":
                            m_major = Convert.ToInt32(each_line[1].Substring(0, 2), 16);
                            m_minor = Convert.ToInt32(each_line[1].Substring(2, 2), 16);
                            m_build = Convert.ToInt32(each_line[1].Substring(4, 4), 16);
                            // Hex fields laid out like the Validity value; "0103002A" gives
                            // "Release 1.3 (build 42)".
                            prop.HIDLibVer = string.Format("Release {0}.{1} (build {2})", m_major, m_minor, m_build);
                            break;
                        case "USH_DP_VER_UPPER":
                            // Two four-digit hex halves: "00010002" gives "1.2".
                            m_major = Convert.ToInt32(each_line[1].Substring(0, 4), 16);
                            m_minor = Convert.ToInt32(each_line[1].Substring(4, 4), 16);
                            dpVerUpper = string.Format("{0}.{1}", m_major, m_minor);
                            break;
                        case "USH_DP_VER_LOWER":
                            m_major = Convert.ToInt32(each_line[1].Substring(0, 4), 16);
                            m_minor = Convert.ToInt32(each_line[1].Substring(4, 4), 16);
                            dpVerLower = string.Format("{0}.{1}", m_major, m_minor);
                            break;
                        case "USH_DP_VER":
                            // Acts only as a fallback: the joined halves replace it after the loop
                            // when both are present, whichever line came first.
                            prop.DigitalPersonaLibVer = "unknown";
                            break;
                        case "USH_SYS_ID":
                            // Parsed as decimal from the raw text; only the lowest bit is used, so
                            // "3" sets USHOnModule and "2" clears it.
                            m_build = Convert.ToInt32(each_line[1]);
                            prop.USHOnModule = (m_build & 0x01) == 0x01;
                            break;
                        default:
                            break;
                    }
                }
            }

            if (!dpVerUpper.Equals(string.Empty) && !dpVerLower.Equals(string.Empty))
            {
                prop.DigitalPersonaLibVer = string.Format("{0}.{1}", dpVerUpper, dpVerLower);
            }

            // Parsed with the same split, blank-line skip and zero trimming as the first text, so
            // each non-empty line here must also contain a colon.
            buffer = API.device_status;
            foreach (var entries in buffer.Split(new Char[] { '\n' }))
            {
                each_line = entries.Split(new Char[] { ':' }, 2);
                if (each_line[0].Length > 0)
                {
                    string each_value = string.Format("{0:D10}", each_line[1].TrimStart(new Char[] { '0' }));
                    if (each_value.Length == 0)
                    {
                        each_value = "0";
                    }

                    switch (each_line[0])
                    {
                        case "USH_PRESENT":
                            // Exact, case-sensitive match; any other text, or a missing key,
                            // leaves the flag false.
                            prop.USHPresent = each_value.Equals("True");
                            break;
                        case "USH_MODE":
                            // The mode, vendor and device ID texts are stored after zero trimming,
                            // so an all-zero value is stored as "0".
                            prop.USHMode = each_value;
                            break;
                        case "RFID_PRESENT":
                            prop.CLSCPresent = each_value.Equals("True");
                            break;
                        case "RFID_LOCKED":
                            prop.CLSCLocked = each_value.Equals("True");
                            break;
                        case "RFID_ENABLED":
                            prop.CLSCEnabled = each_value.Equals("True");
                            break;
                        case "SC_PRESENT":
                            prop.SCPresent = each_value.Equals("True");
                            break;
                        case "SC_ENABLED":
                            prop.SCEnabled = each_value.Equals("True");
                            break;
                        case "FP_PRESENT":
                            prop.FPPresent = each_value.Equals("True");
                            break;
                        case "FP_ENABLED":
                            prop.FPEnabled = each_value.Equals("True");
                            break;
                        case "FP_VENDOR":
                            prop.FPVendor = each_value;
                            break;
                        case "FP_DEVID":
                            prop.FPDevID = each_value;
                            break;
                        default:
                            break;
                    }
                }
            }
            // Fields whose keys were absent from both texts stay at their defaults.
            return prop;
        }

    }



}

// Constants and enums that the program uses and the kernel's headers define (the headers are not part of
// this tree). Where the code gives no value, the value is inferred and marked so; each only has to be distinct.
namespace PanelExpress
{
    internal partial class PanelSim
    {
        // OEM numbers of program.cs; they match the IDS_PRODUCT_NAME_nn / IDS_COPYRIGHT_OEM_nn suffixes.
        public const int ENG_OEM = 8;
        public const int IXLARIO_OEM = 9;
        public const int SMARTPANEL_OEM = 12;
        public const int ALMEVO_OEM = 22;
        public const int VELRITIA_OEM = 23;
        public const int WEBACCESS_OEM = 24;
        public const int MELLAVIK_OEM = 26;
        public const int SMARTVIEWLITE_OEM = 27;    // inferred
        public const int OBROVAN_OEM = 28;
        public const int ELVOVO_OEM = 29;
        public const int PREVIEW_OEM = 31;          // inferred
        public const int SELLELIO_OEM = 34;
        public const int TALLELIO_OEM = 50;

        /// <summary>OEM numbers of the About box, each the suffix of its IDS_COPYRIGHT_OEM_nn text.</summary>
        public enum OemNumber
        {
            ATE = 1, VELVOZA = 2, ICP = 3, WSE = 4, BRALELIO = 5, MELMEDOR = 6, GARRETO = 7, CAST = 8, DDT = 9,
            BELBEFEN = 10, PELVOVEL = 11, RALVATRA = 12, Honeywell = 13, USTL = 14, KRC = 15, ALVIVO = 16, SMK = 17,
            Prisaza = 18, JHD = 19, FENDAVEX = 20, CYLEREN = 21, MelvaRia = 22, DRAROLOR = 23, CALTEDOR = 24,
            WELRINEX = 25, SSMY = 26, GARRANEX = 27, ATOS = 28, EVREVO = 29, Dallatia = 30, Pyramid = 31, PY = 32,
            API = 33, CGE = 34, HKE = 35, PZH = 43, ChuZhou = 45, WPI = 47, IXRARIO = 48, Tallelio = 50,
            LanlaTo = 51, SELNEVAN = 52, CALLENEX = 53, AlmeMex = 54, SytaZa = 55
        }

        /// <summary>psGetLicenseType results compared as int (FmUpgrade.2.cs uses the literal 1).</summary>
        public static class LicenseType
        {
            public const int eLicenseNormalLock = 1;
        }

        /// <summary>psGetProductInfo query types (FmUpgrade.2.cs and FmActivation.cs use the literal 4).</summary>
        public static class QueryContentType
        {
            public const int HASPQC_SERIAL_NUMBER = 4;
        }

        // psGetProductInfo attributes of the About box; PS_PRODUCT_KEY as above, the others inferred.
        public enum PS_Attribute { PS_DAYS_LEFT = 0, PS_MAX_PROGRAM = 1, PS_MAX_TAG = 2, PS_MAX_LINK = 3, PS_PRODUCT_KEY = 4, PS_ADVANCED_FEATURE = 5 }

        // Bits of PS_ADVANCED_FEATURE (inferred).
        public enum PS_AdvFeature { PS_DATABASE = 0x01, PS_REPORT = 0x02, PS_VISUAL = 0x04, PS_CONTAINER = 0x08, PS_OPC_CLIENT = 0x10, PS_OPC_SERVER = 0x20, PS_VNC_SERVER = 0x40 }
    }

    /// <summary>psGetLicenseType: 0 none, 1 trial (demo), 2 single licence.</summary>
    internal enum LicenseType { NONE = 0, DEMO_VER = 1, SINGLE = 2 }

    internal enum OEMID { CAST = 8 }

    internal static class PanelConst
    {
        public const int OEM_NO_04 = 4, OEM_NO_08 = 8, OEM_NO_09 = 9, OEM_NO_12 = 12, OEM_NO_22 = 22, OEM_NO_23 = 23,
            OEM_NO_24 = 24, OEM_NO_26 = 26, OEM_NO_27 = 27, OEM_NO_28 = 28, OEM_NO_29 = 29, OEM_NO_31 = 31,
            OEM_NO_34 = 34, OEM_NO_50 = 50, OEM_NO_52 = 52;

        public enum LICENSE_KEY_TYPE { LICENSE_KEY_NONE = 0, LICENSE_KEY_TRIAL = 1, LICENSE_KEY_SINGLE = 2 }
    }

    internal static class MagicNumber
    {
        /// <summary>psOpen results; the numbers are the stand-in kernel's (stubs/kernel/kernel.c).</summary>
        public enum GENERAL_RESULT
        {
            PE_RESULT_OK = 0, PE_RESULT_CANCEL = 1, PE_RESULT_OLD_PE_FILE = 2, PE_RESULT_OPEN_FILE_FAILED = 3,
            PE_RESULT_UNIDENTIFIED_FILE = 4, PE_RESULT_LOG_FILE_OPEN_ERROR = 5, PE_RESULT_BITMAP_FILE_OPEN_ERROR = 6,
            PE_RESULT_CHECK_EXCEED_IO_POINTS_LIMIT = 7, PE_RESULT_CHECK_EXCEED_LINKS_LIMIT = 8,
            PE_RESULT_HAS_UNSUPPORTED_FEATURES = 9, PE_RESULT_INVALID_LICENCE = 10
        }
    }
}

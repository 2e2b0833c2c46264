/*
 * Wraps a native fingerprint library through P/Invoke. The constructor loads the library and
 * creates a native handle. EnumerateDevice copies the native device list into a cached array, and
 * GetEnumDeviceInfo copies one cached entry into a caller's record. The finalizer, also run by
 * __dtor, terminates the handle and then frees the library. EnumerateDevice must run first,
 * because until then the device count is zero and the cache is null.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace SecuGen.FDxSDKPro.Windows
{
    /// <summary>
    /// Its fields and constructor are all private, so code outside the class can neither create an
    /// instance nor read its values.
    /// </summary>
    public class SGFPMCBLiveCaptureParam
    {
        private int ImageWidth = 0;
        private int ImageHeight = 0;
        private int Quality = 0;
        private int ErrorCode = 0;

        private SGFPMCBLiveCaptureParam()
        {
        }
    }

    public class SGFingerPrintManager
    {
        /// <summary>
        /// Opaque native handle that stays null if the library fails to load. EnumerateDevice
        /// checks it and returns ERROR_DLLLOAD_FAILED when it is null.
        /// </summary>
        private unsafe SGFPM* m_SGFPM = null;
        /// <summary>
        /// Module handle returned by LoadLibraryA, where 0 means the load failed. The finalizer
        /// passes it to FreeLibrary.
        /// </summary>
        private Int32 m_hLib = 0;
        private Int32 m_NumberOfDevice = 0;
        private const Int32 MAX_DEVICES = 30;
        /// <summary>
        /// Stays null until EnumerateDevice succeeds. The number of filled slots equals
        /// m_NumberOfDevice.
        /// </summary>
        private SGFPMDeviceList[] m_EnumDevices = null;

        public unsafe SGFingerPrintManager()
        {
            // If the load fails, the native create call is skipped and m_SGFPM stays null.
            m_hLib = Module.LoadLibraryA("sgfplib.dll");
            if (m_hLib != 0)
            {
                m_SGFPM = Module.SGFPM_Create();
            }
        }

        /// <summary>
        /// The native handle is terminated before its library is unloaded. Each field is reset
        /// after release, so a second run does nothing.
        /// </summary>
        unsafe ~SGFingerPrintManager()
        {
            if (m_SGFPM != null)
            {
                Module.SGFPM_Terminate(m_SGFPM);
                m_SGFPM = null;
            }
            if (m_hLib != 0)
            {
                Module.FreeLibrary(m_hLib);
                m_hLib = 0;
            }
        }

        public unsafe Int32 EnumerateDevice()
        {
            if (m_SGFPM == null)
            {
                return (Int32)SGFPMError.ERROR_DLLLOAD_FAILED;
            }

            Int32 ndevs = 0;
            // The native call writes the device count into the local through its address. A
            // nonzero code is returned unchanged, and the existing cache is kept.
            Int32 error = Module.SGFPM_EnumerateDevice(m_SGFPM, &ndevs);
            if (error != (Int32)SGFPMError.ERROR_NONE)
            {
                return error;
            }

            // The array always holds MAX_DEVICES slots, but only the first m_NumberOfDevice are
            // filled. For example, 35 reported devices keep 30, and 2 reported devices fill slots
            // 0 and 1.
            m_EnumDevices = new SGFPMDeviceList[MAX_DEVICES];
            m_NumberOfDevice = Math.Min(ndevs, MAX_DEVICES);
            for (Int32 i = 0; i < m_NumberOfDevice; i++)
            {
                m_EnumDevices[i] = new SGFPMDeviceList();
                // The native call fills this managed record in place through [Out] marshaling.
                Module.SGFPM_GetEnumDeviceInfo(m_SGFPM, i, m_EnumDevices[i]);
            }

            return (Int32)SGFPMError.ERROR_NONE;
        }

        public Int32 NumberOfDevice
        {
            get
            {
                return m_NumberOfDevice;
            }
        }

        /// <summary>
        /// Fields are copied into the caller's object, so later edits to it leave the cache
        /// unchanged.
        /// </summary>
        public Int32 GetEnumDeviceInfo(Int32 nDev, SGFPMDeviceList devList)
        {
            if (nDev >= m_NumberOfDevice)
            {
                return (Int32)SGFPMError.ERROR_INVALID_PARAM;
            }

            devList.DevName = m_EnumDevices[nDev].DevName;
            devList.DevID = m_EnumDevices[nDev].DevID;
            devList.DevType = m_EnumDevices[nDev].DevType;
            devList.DevSN = m_EnumDevices[nDev].DevSN;

            return (Int32)SGFPMError.ERROR_NONE;
        }
        
        /// <summary>
        /// Runs the cleanup on demand. Finalization is suppressed first so the GC will not run it
        /// again. Finalize is then invoked by reflection, which dispatches virtually to this
        /// class's finalizer.
        /// </summary>
        public void __dtor()
        {
            GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    /// <summary>
    /// Sequential layout lets the native side write the fields in their declared order. DevSN is
    /// marshaled as an inline 16-character string buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SGFPMDeviceList
    {
        public Int32 DevName;
        public Int32 DevID;
        public Int16 DevType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public String DevSN;
    }
}

/// <summary>
/// Empty struct used only as the pointee type of the native handle.
/// </summary>
struct SGFPM
{
}

class Module
{
    [DllImport("kernel32.dll")]
    public static extern int LoadLibraryA(String lpLibFileName);

    [DllImport("kernel32.dll")]
    public static extern int FreeLibrary(int hModule);

    [DllImport("kernel32.dll")] 
    public static extern int GetProcAddress(int hModule, String procName);

    [DllImport("sgfplib.dll")]
    public static extern unsafe SGFPM* SGFPM_Create();

    [DllImport("sgfplib.dll")]
    public static extern unsafe int SGFPM_Terminate(SGFPM* pFPM);

    [DllImport("sgfplib.dll")]
    public static extern unsafe int SGFPM_EnumerateDevice(SGFPM* pFPM, int* ndevs);

    [DllImport("sgfplib.dll")]
    public static extern unsafe int SGFPM_GetEnumDeviceInfo(SGFPM* pFPM, int nDev, [Out] SecuGen.FDxSDKPro.Windows.SGFPMDeviceList devList);
}

namespace SecuGen.FDxSDKPro.Windows
{
    public enum SGFPMAutoOnEvent : int
    {
        FINGER_OFF = 0,
        FINGER_ON = 1,
    }
    public enum SGFPMCallBackFuntion : int
    {
        CALLBACK_LIVE_CAPTURE = 1,
    }
    /// <summary>
    /// Methods return these values cast to Int32, with ERROR_NONE (0) meaning success.
    /// </summary>
    public enum SGFPMError : int
    {
        ERROR_MATCH_FAIL = 106,
        ERROR_EXTRACT_FAIL = 105,
        ERROR_INVALID_TEMPLATE2 = 104,
        ERROR_INVALID_TEMPLATE1 = 103,
        ERROR_INVALID_TEMPLATE_TYPE = 102,
        ERROR_FEAT_NUMBER = 101,
        ERROR_UNSUPPORTED_DEV = 61,
        ERROR_GETSN_FAILED = 60,
        ERROR_DEV_ALREADY_OPEN = 59,
        ERROR_LACK_OF_BANDWIDTH = 58,
        ERROR_WRONG_IMAGE = 57,
        ERROR_DRVLOAD_FAILED = 56,
        ERROR_DEVICE_NOT_FOUND = 55,
        ERROR_TIME_OUT = 54,
        ERROR_LINE_DROPPED = 53,
        ERROR_INITIALIZE_FAILED = 52,
        ERROR_SYSLOAD_FAILED = 51,
        ERROR_DLLLOAD_FAILED_ALGO = 7,
        ERROR_DLLLOAD_FAILED_DRV = 6,
        ERROR_DLLLOAD_FAILED = 5,
        ERROR_NOT_USED = 4,
        ERROR_INVALID_PARAM = 3,
        ERROR_CREATION_FAILED = 1,
        ERROR_NONE = 0,
        ERROR_FUNCTION_FAILED = 2,
    }
    public enum SGFPMFingerPosition : int
    {
        FINGPOS_LL = 10,
        FINGPOS_LR = 9,
        FINGPOS_LM = 8,
        FINGPOS_LI = 7,
        FINGPOS_LT = 6,
        FINGPOS_RL = 5,
        FINGPOS_RR = 4,
        FINGPOS_RM = 3,
        FINGPOS_RI = 2,
        FINGPOS_RT = 1,
        FINGPOS_UK = 0,
    }
    public enum SGFPMImpressionType : int
    {
        IMPTYPE_NR = 3,
        IMPTYPE_NP = 2,
        IMPTYPE_LR = 1,
        IMPTYPE_LP = 0,
    }
    public enum SGFPMMessages : int
    {
        DEV_AUTOONEVENT = 33024,
    }    
    public enum SGFPMPortAddr : int
    {
        USB_AUTO_DETECT = 597,
        LPT3 = 956,
        LPT2 = 632,
        LPT1 = 888,
        AUTO_DETECT = 0,
    }
    public enum SGFPMSecurityLevel : int
    {
        HIGHEST = 9,
        HIGHER = 8,
        HIGH = 7,
        ABOVE_NORMAL = 6,
        NORMAL = 5,
        BELOW_NORMAL = 4,
        LOW = 3,
        LOWER = 2,
        LOWEST = 1,
        NONE = 0,
    }
}

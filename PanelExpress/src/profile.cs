/*
 * Reads and writes INI-style files through the Win32 private-profile functions. The ANSI imports
 * serve SetValue, GetString and GetInt on any file path. The wide imports serve the Option calls,
 * which always use the Options section of MainForm.g_iniFilePath. CreateFile derives a companion
 * file next to a .pe3 file and stamps it with a version and the .pe3's last write time, so a later
 * call can tell whether that stamp still matches.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace PanelExpress
{
    class Profile
    {
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString (string lpAppName, string lpKeyName, string lpReturnString, string lpFilePath);
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString (string lpAppName, string lpKeyName, string lpDefault, byte[] byBuffer, int size, string lpFilePath);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode,ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern long WritePrivateProfileStringW(string lpAppName, string lpKeyName, string lpReturnString, string lpFilePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int GetPrivateProfileStringW(string lpAppName, string lpKeyName, string lpDefault, byte[] byBuffer, int size, string lpFilePath);

        public static string CreateFile(string pe3Path, string nameSuffix, string ext, string version)
        {
            string iniPath = null;
            string pe3WriteTime = null;
            if (pe3Path == null)
            {
                return null;
            }

            string pathTemp = pe3Path;

            // The name is cut at the last ".pe3", or else at the last ext, and nameSuffix plus ext
            // is appended: "C:\d\a.pe3" with "_x" and ".ini" gives "C:\d\a_x.ini". A match only at
            // index 0, or no match at all, returns null.
            if (pathTemp.LastIndexOf(".pe3") > 0)
                iniPath = pathTemp.Substring(0, pathTemp.LastIndexOf(".pe3")) + nameSuffix + ext;
            else if (pathTemp.LastIndexOf(ext) > 0)
                iniPath = pathTemp.Substring(0, pathTemp.LastIndexOf(ext)) + nameSuffix + ext;
            else
            {
                return null;
            }

            FileInfo pe3Info = new FileInfo(pe3Path);
            // The stamp is LastWriteTime formatted with the current culture, so it matches only
            // text written with the same formatting.
            pe3WriteTime = pe3Info.LastWriteTime.ToString();

            // An existing file with the same time and the same version is returned untouched.
            // In every other case both keys are written.
            if (File.Exists(iniPath))
            {
                string storedWriteTime = GetString("File Information", "Create Time", iniPath);
                if (String.Compare(pe3WriteTime, storedWriteTime) == 0)
                {
                    if (String.Compare(GetString("File Information", "Version", iniPath), version) == 0)
                    {
                        return iniPath;
                    }
                }
            }
            else
            {
                FileStream fileStream = File.Create(iniPath);
                fileStream.Close();
            }

            // Version is written before Create Time, both in the File Information section through
            // the ANSI call. The same path is returned whether the stamp was just written or found
            // unchanged.
            SetValue("File Information", "Version", version, iniPath);
            SetValue("File Information", "Create Time", pe3WriteTime, iniPath);
            return iniPath;
        }

        public static Int64 SetValue(string section, string key, string value, string filePath)
        {
            return WritePrivateProfileString(section, key, value, filePath);
        }

        /// <summary>
        /// Reads one key through the ANSI call with "" as the default, so a missing key yields an
        /// empty string. The buffer starts at 255 bytes and grows by 255 on each pass (255, 510,
        /// 765…) while the returned length equals the buffer size minus 2.
        /// </summary>
        private static string[] GetValues(string section, string key, string filePath)
        {
            byte[] byteArray;
            const int cMax = 255;
            int iStringSize;

            int nPass = 0;
            int iBufferSize;
            do
            {
                nPass++;
                iBufferSize = cMax * nPass;
                byteArray = new byte[iBufferSize];
                iStringSize = GetPrivateProfileString(section, key, "", byteArray, iBufferSize, filePath);
            }
            while (iStringSize == (iBufferSize - 2));

            // Null bytes that separate strings become LF, a null at the last returned position is
            // left as it is, and two nulls in a row end the scan. The bytes are then decoded as
            // ASCII, trimmed of whitespace and nulls, and split on LF, so the result always has at
            // least one element.
            for (int i = 0; i < iStringSize; i++)
            {
                if ((byteArray[i] == 0) && ((iStringSize != (i + 1)) && (byteArray[i + 1] != 0)))
                {
                    // if this is a null value then change it to LF 
                    byteArray[i] = 10;
                }
                else
                {
                    if ((i > 0) && (byteArray[i - 1] == 0) && (byteArray[i] == 0))
                    {
                        // If there are two null values then we are now at the 
                        // end of the available data 
                        break;
                    }
                }
            }

            return System.Text.Encoding.ASCII.GetString(byteArray).Trim().Trim('\0').Split('\n');
        }

        /// <summary>
        /// Null names are rejected here, so GetValues always receives both. Only the first of the
        /// split values is returned, and it is empty when the key is absent.
        /// </summary>
        public static string GetString(string section, string key, string filePath)
        {
            if (section == null || key == null)
            {
                throw (new NullReferenceException("Section or Key"));
            }
            return GetValues(section, key, filePath)[0];
        }

        /// <summary>
        /// An empty value returns iDefault. Any other text goes to Convert.ToInt32, which throws
        /// FormatException when the text is not an integer.
        /// </summary>
        public static int GetInt(string section, string key, string filePath, int iDefault)
        {
            string str = GetString(section, key, filePath);
            if (str.Length > 0)
            {
                return Convert.ToInt32(str);
            }
            else
            {
                return iDefault;
            }
        }

        /// <summary>
        /// Both overloads write through the wide call to the Options section of
        /// MainForm.g_iniFilePath. This overload stores the int as its decimal text.
        /// </summary>
        public static Int64 SetOption(string key, int value)
        {
            return WritePrivateProfileStringW("Options", key, value.ToString(), MainForm.g_iniFilePath);
        }

        public static Int64 SetOption(string key, string value)
        {
            return WritePrivateProfileStringW("Options", key, value, MainForm.g_iniFilePath);
        }

        public static string GetOption(string key)
        {
            if (key == null)
            {
                throw (new NullReferenceException("Key"));
            }
            // 300 bytes hold 150 UTF-16 characters, and the size argument counts characters, hence
            // Length / 2. The returned character count is doubled back into bytes for decoding.
            byte[] byteArray = new byte[300];
            int iStringSize = GetPrivateProfileStringW("Options", key, "", byteArray, byteArray.Length / 2, MainForm.g_iniFilePath);
            return System.Text.Encoding.Unicode.GetString(byteArray, 0, iStringSize * 2).Trim();
        }

        /// <summary>
        /// Any integer above 0 gives true, and 0 or a negative value gives false. An empty value
        /// gives bDefault, and non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public static bool GetOption_ToBool(string key, bool bDefault)
        {
            string str = GetOption(key);
            if (str.Length > 0)
            {

                if (Convert.ToInt32(str) > 0) return true;
                else return false;
            }
            else
            {
                return bDefault;
            }
        }

        /// <summary>
        /// Follows the same rule as GetInt, but reads the Options section through GetOption.
        /// </summary>
        public static int GetOption_ToInt(string key, int iDefault)
        {
            string str = GetOption(key);
            if (str.Length > 0)
            {
                return Convert.ToInt32(str);
            }
            else
            {
                return iDefault;
            }

        }

    }
}

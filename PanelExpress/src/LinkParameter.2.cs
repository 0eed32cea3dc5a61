/*
 * Keeps a .lkp INI file beside each .pe3 file in step with the link table held by the PanelSim
 * kernel, using kernel32 private-profile calls for every read and write. CreateFile maps the .pe3
 * path to the .lkp path and rebuilds the file from the kernel when the file is new or when its
 * stored timestamp or format version no longer matches. SetKenelParam copies the file's values
 * back into the kernel, and ResetlkpFile resets kernel entries and rewrites their sections. Each
 * link has a section named by its one-based index, such as 2, and each sub-link has a section such
 * as 2-3. Ethernet and COM links use different key sets, and the key-to-parameter-index pairs in
 * the write path and the read path must match.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using PanelExpress.Properties;

namespace PanelExpress
{
    /// <summary>
    /// The class derives from PEVistaStyleForm, but the members here do no drawing. They only move
    /// link settings between the PanelSim kernel and .lkp files.
    /// </summary>
    public class LinkParameter : PEVistaStyleForm
    {
        //这段代码声明了一个API函数，通过这个函数进入存取INI文件的WIN API
        //WritePrivateProfileString()这个函数的第一个参数是想存取文件的小节名（section），第二个
        //参数是所要存取的键名（key），第三个参数是想赋的值（value），第四个参数可选，是想操作的ini文件的路径，
        //如果不指定，它会自动在你的Windows目录中找
        [DllImport("kernel32",EntryPoint="WritePrivateProfileString")]
        public static extern long WritePrivateProfileString(string lpAppName,string lpKeyName,string lpReturnString,string lpFilePath);

        //GetPrivateProfileString()这个函数的第一个参数是读取文件的小节名（section）,如果设置为null,
        //将读取所有的小节名，第二个参数是读取的键名（key），如果设置为null,将读取所有的键名，第三个参数
        //(默认值)如果没有读到该键，就将此值返回,第四个参数是读到的字符串放置的地方，第五个参数是指定返回字
        //符串的长度，最后的参数是指定ini文件路径，如果不指定它会自动在Windows目录去找。
        [DllImport("kernel32",EntryPoint="GetPrivateProfileString")]
        public static extern int GetPrivateProfileString(string lpAppName,string lpKeyName,string lpDefault,byte[] byBuffer,int size,string lpFilePath);
        //WritePrivateProfileSection，这个函数的第一个参数是进行存储操作的节点名，也就是小节名，指向选项名、
        //选项值，中间以等号隔开的一系列字符串的指针，最后一个参数是保存键、值的ini文件的路径。

        [DllImport("kernel32",EntryPoint="WritePrivateProfileSection")]
        public static extern int WritePrivateProfileSection(string lpAppName,string lpString,string lpFileName);

        //GetPrivateProfileSection 这个函数的第一个参数是要对其进行操作节点的，第二个参数是函数返回的
        //选项值，最后一个是保存包含键、值的文件路径
        [DllImport("kernel32",EntryPoint="GetPrivateProfileSection")]
        public static extern int GetPrivateProfileSection(string lpAppName,string lpReturnString,string lpFilePath);

        /* GetPrivateProfileInt 
		 函数功能
		 该函数获取INI文件中指定的项对应的整数值
         参数含义
		 lpAppName 点向小节名的指针，不区分大小写
		 lpKeyName 指向欲获取整数值的项名的指针，不区分大小写
		 iDefault 缺省返回值，如果INI文件中不存在指定的项，函数将返回该值
		 lpFileName 指向要访问的INI文件的指针。如果本参数为NULL，将访问WIN.INI文件
		 返回值
		 如果函数执行成功，返回欲获取的整数值，否则返回缺省值。缺省值可由用户在调用GetPrivateProfileInt
		 函数时指定。
         */

        [DllImport("kernel32",EntryPoint="GetPrivateProfileInt")]
        public static extern int GetPrivateProfileInt(string lpAppName,string lpKeyName,int iDefault,string lpFilePath);
        /// <summary>
        /// Static twin of GetValue that needs no instance. It reads one key and returns only the
        /// first newline-separated piece, or an empty string when the key is absent, because the
        /// default passed to the API is empty.
        /// </summary>
        public static string GetServerInfo(string section, string key, string filePath)
        {
            // A null section or key would make the API list names instead of reading one value, so
            // both are rejected with NullReferenceException.
            if (section == null || key == null)
            {
                throw (new NullReferenceException("Section or Key"));
            }
            byte[] byBuffer;
            // The buffer grows in steps of 255 bytes: 255, 510, 765 and so on.
            const int extendSize = 255;
            int ret;
            int index = 0;
            // The read is repeated with a larger buffer while the returned count equals the size
            // minus two, the count the API reports when a null-separated list is cut short. Any
            // other count ends the loop and leaves that read in byBuffer.
            do
            {
                index++;
                int size = extendSize * index;
                byBuffer = new byte[size];
                ret = GetPrivateProfileString(section, key,
                    "", byBuffer, size, filePath);
            }
            while (ret == (extendSize * index) - 2);

            // Interior zero bytes become newlines so that a list of names can be split. A single
            // value has no zero inside its first ret bytes, so it passes through unchanged.
            for (int i = 0; i < ret; ++i)
            {
                //如果有0关键字，那么就替换为换行符
                if (byBuffer[i] == 0 && ret != i + 1 && byBuffer[i + 1] != 0)
                {
                    byBuffer[i] = 0x0A;
                }
                //如果a[i-1] 和a[i]都是0 那么就代表着结束，直接退出
                else if (i > 0 && byBuffer[i - 1] == 0 && byBuffer[i] == 0)
                {
                    break;
                }
            }

            string[] s;
            // The string arguments marshal as ANSI by default, so the buffer holds ANSI bytes and
            // is decoded with Encoding.Default. Trailing zero bytes are trimmed before the split.
            // For a missing key the buffer is all zeros, so the result is one empty string.
            s = System.Text.Encoding.Default.GetString(byBuffer).Trim().Trim('\0').Split('\n');
            // Only the first piece is returned; a plain value yields exactly one piece.
            return s[0];
        }

        public LinkParameter(){
        }
        /// <summary>
        /// Create lkp file
        /// </summary>
        /// <param name="pe3Path">File path</param>
        /// <returns></returns>
        public string CreateFile(string pe3Path)
        {
            // Returns the .lkp path paired with pe3Path, creating or refreshing the file as
            // needed. It returns null when pe3Path is null, or when the path contains neither .pe3
            // nor .lkp past its first character.
            string lkpFilePath = null;
            string pe3FileTime = null;
            if (pe3Path != null)
            {
                //*.pe3
                string tmpPe3Path = pe3Path;
                // Example: proj\a.pe3 gives proj\a.lkp. The text from the last .pe3 onward is
                // replaced, and the test i > 0 rejects a match at position 0.
                int i = tmpPe3Path.LastIndexOf(".pe3");
                if (i > 0)
                {
                    //*.lkp
                    lkpFilePath = tmpPe3Path.Substring(0, tmpPe3Path.LastIndexOf(".pe3")) + ".lkp";
                  
                }
                else
                {
                    // A .lkp path is accepted too. In that case pe3Path is rebuilt from it, so
                    // both paths are set before the timestamp check.
                    i = tmpPe3Path.LastIndexOf(".lkp");
                    if (i > 0)
                    {
                        lkpFilePath = pe3Path;
                        pe3Path = tmpPe3Path.Substring(0, i) + ".pe3";
                    }
                    else
                    {
                        return null;
                    }
                }              

                //.pe3 file modify 
                FileInfo fi = new FileInfo(pe3Path);
                // The .pe3 last-write time, formatted as a culture-dependent string, serves as the
                // freshness stamp. It is compared as text with what ResetDate stored, so a change
                // in time format also counts as a mismatch.
                pe3FileTime = fi.LastWriteTime.ToString();

                if (File.Exists(lkpFilePath))
                {
                    // The *.lkp file is already exist
                    string tmpFileTime = GetValue("File Information", "Create Time", lkpFilePath);
                    // The file is rebuilt when the stamp or the lkp Version differs from
                    // Resources.SYS_LKP_VERSION. The rebuild writes the kernel's current values
                    // into every link section the kernel reports, replacing values that were kept
                    // only in the file.
                    if (String.Compare(pe3FileTime, tmpFileTime) != 0 || 
                        String.Compare(GetValue("File Information", "lkp Version", lkpFilePath), Resources.SYS_LKP_VERSION) != 0)
                    {
                        ResetDate(pe3FileTime, lkpFilePath);
                        SetLinkParam(lkpFilePath);
                    }
                    else
                    {
                        // Both stamp and version match, so the file is reused untouched.
                        return lkpFilePath;
                    }
                }
                else
                {
                    // The file is created empty and its handle closed before the profile API opens
                    // it by path. The header is written before the link sections.
                    FileStream fs = File.Create(lkpFilePath);
                    fs.Close();
                    ResetDate(pe3FileTime, lkpFilePath);
                    SetLinkParam(lkpFilePath);
                }                
            }

            return lkpFilePath;
        }

        /// <summary>
        /// 重置IP连接*.lkp文件
        /// </summary>
        /// <param name="isResetAll">是否重置所有</param>
        /// <param name="rowIndex">重置连接索引</param>
        /// <param name="subRowIndex">重置子连接索引</param>
        /// <param name="subLink">被双击的是否是子连接</param>
        /// <param name="isEthernet">是否为Ethernet连接</param>
        /// <param name="lkpPath">lkp路径</param>
        public void ResetlkpFile(bool isResetAll,int rowIndex, int subRowIndex,int subLink,bool isEthernet,string lkpPath)
        {
            // A full reset passes -1 for both indices to the kernel, then rewrites every link and
            // sub-link section from the kernel's values.
            if (isResetAll)
            {
                PanelSim.psResetLinkPara(-1, -1);
                SetLinkParam(lkpPath);
            }
            else
            {
                if (isEthernet)
                {
                    // subLink 2 marks a sub-link row: only that sub-link is reset and only its
                    // section is rewritten. A value of 0 or 1 resets the link with -1 as the
                    // sub-link index, then rewrites the link section and all of its sub-link
                    // sections. Any other value changes nothing for an Ethernet row.
                    if (subLink == 2)
                    {
                        PanelSim.psResetLinkPara(rowIndex,subRowIndex);
                        ResetSubEthernet(lkpPath, rowIndex, subRowIndex);                        
                    }
                    else if (subLink == 1|| subLink == 0)
                    {
                        PanelSim.psResetLinkPara(rowIndex, -1);
                        ResetEthernet(lkpPath, rowIndex);
                    }                    
                }
                else
                {
                    // For COM rows this kernel reset runs before subLink is tested, so it happens
                    // for every subLink value. For 0 or 1, a second reset with -1 follows before
                    // the link section is rewritten.
                    PanelSim.psResetLinkPara(rowIndex, subRowIndex);
                    if (subLink == 2)
                    {
                        ResetSubCOM(lkpPath, rowIndex, subRowIndex);
                    }
                    else if (subLink == 1||subLink == 0)
                    {
                        PanelSim.psResetLinkPara(rowIndex, -1);
                        ResetCOM(lkpPath, rowIndex);
                    }                    
                }
            }

        }

        /// <summary>
        /// Load link parameters from the .lkp file into the kernel
        /// </summary>
        /// <param name="lkpPath">.lkp</param>
        public void SetKenelParam(string lkpPath)
        {
            // Walks every link the kernel reports and pushes the integer for each key present in
            // the file into the kernel. Absent keys read as empty and are skipped, which leaves
            // the kernel value as it was. Non-numeric text makes Convert.ToInt32 throw
            // FormatException, which stops the load part way through.
            int linkCount = PanelSim.psGetTotalLinks();
            string section = null;
            string value = null;            
            
            for (int i = 0; i < linkCount; i++)
            {
                // Ethernet keys map to parameter indexes as follows: 1 Link Port, 0 IP Address, 3
                // Port, 2 Source Port, 4 Command Delay, 5 Retry Count, 6 Timeout and 8 Note
                // Address. These match what ResetEthernet writes, and IP Address is stored as a
                // single integer.
                if (PanelSim.psIsEthernet(i))
                {
                    // Sections are one-based, so kernel link 0 lives in section 1.
                    section = Convert.ToString(i + 1);                
                    value = GetValue(section, "Link Port", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,1,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "IP Address", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,0,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Port", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,3,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Source Port", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,2,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Command Delay", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,4,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Retry Count", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,5,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Timeout", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,6,Convert.ToInt32(value));
                    }


                    value = GetValue(section, "Note Address", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,8,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Communication", lkpPath);
                    if (value.Length > 0)
                    {
                        // Communication is written as 0 or 1, and any non-zero integer becomes
                        // true. The -1 sub-link index matches the form ResetEthernet reads back
                        // through psIsLinkEnabled.
                        PanelSim.psEnableLink(i,-1,Convert.ToBoolean(Convert.ToInt32(value)));
                    }

                    int subCount = PanelSim.psGetTotalSubLinks(i);
                    // subKeys and subParams are parallel arrays: the key at position k is sent to
                    // parameter subParams[k], so Timeout goes to 7. They must pair keys and
                    // indexes exactly as ResetSubEthernet does.
                    string[] subKeys = { "Communication", "Show Error Message", "Timeout", "Command Delay", "Network", "Priority" };
                    int[] subParams = { 2, 3, 7, 8, 9, 10 };
                    for (int j = 0; j < subCount; j++)
                    {
                        // Sub-link sections join both one-based indexes, so link 0, sub-link 2 is
                        // section 1-3.
                        section = Convert.ToString(i + 1) + "-" + Convert.ToString(j + 1);
                        for (int k = 0; k < subKeys.Length; k++)
                        {
                            value = GetValue(section, subKeys[k], lkpPath);
                            if (value.Length > 0)
                            {
                                PanelSim.psSetSubLinkPara(i,j,subParams[k],Convert.ToInt32(value));
                            }
                        }
                    }
                }
                else
                {
                    
                    section = Convert.ToString(i + 1);
                    value = GetValue(section, "Link Port", lkpPath);
                    if (value.Length > 0)
                    {
                        // COM Link Port is one-based in the file and zero-based in the kernel. A
                        // stored 1 becomes kernel value 0, the inverse of the + 1 in ResetCOM.
                        PanelSim.psSetLinkPara(i,0,Convert.ToInt32(value) - 1);
                    }

                    // COM keys map to indexes 1 Panel Address, 2 PLC Address, 3 Baud Rate, 4 Data
                    // Bits, 5 Parity, 6 Stop Bits, 7 Command Delay, 8 Retry Count and 9 Timeout.
                    // This numbering differs from Ethernet links, where Command Delay is index 4.
                    value = GetValue(section, "Panel Address", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,1,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "PLC Address", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,2,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Baud Rate", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,3,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Data Bits", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,4,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Parity", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,5,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Stop Bits", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,6,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Command Delay", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,7,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Retry Count", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,8,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Timeout", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psSetLinkPara(i,9,Convert.ToInt32(value));
                    }

                    value = GetValue(section, "Communication", lkpPath);
                    if (value.Length > 0)
                    {
                        PanelSim.psEnableLink(i,-1,Convert.ToBoolean(Convert.ToInt32(value)));
                    }

                    int subCount = PanelSim.psGetTotalSubLinks(i);

                    // COM sub-links carry only Communication (index 2) and Show Error Message
                    // (index 3), the two keys that ResetSubCOM writes.
                    if (subCount > 0)
                    {
                        for (int j = 0; j < subCount; j++)
                        {
                            section = Convert.ToString(i + 1) + "-" + Convert.ToString(j + 1);


                            value = GetValue(section, "Communication", lkpPath);
                            if (value.Length > 0)
                            {
                                PanelSim.psSetSubLinkPara(i,j,2,Convert.ToInt32(value));
                            }                      

                            
                            value = GetValue(section, "Show Error Message", lkpPath);
                            if (value.Length > 0)
                            {
                                PanelSim.psSetSubLinkPara(i,j,3,Convert.ToInt32(value));
                            }
                        }
                    }
                }
            }
        }

        #region Private
        /// <summary>
        /// Writes every link from the kernel into filePath, and every sub-link through the Reset
        /// helpers, choosing the Ethernet or COM key set per link. Sections for links the kernel no
        /// longer reports are left in the file.
        /// </summary>
        private void SetLinkParam(string filePath)
        {
            
            int linkCount = PanelSim.psGetTotalLinks();
            
            for (int i = 0; i < linkCount; i++)
            {
                if (PanelSim.psIsEthernet(i))
                {
                    ResetEthernet(filePath, i);                    
                }
                else
                {                 
                    ResetCOM(filePath, i);
                }                
            }
        }

        /// <summary>
        /// Stamps the header that CreateFile checks: the current format version and the .pe3 time
        /// string passed in.
        /// </summary>
        private void ResetDate(string fileTime,string filePath)
        {
            SetValue("File Information", "lkp Version", Resources.SYS_LKP_VERSION, filePath);
            SetValue("File Information", "Create Time", fileTime, filePath);
        }

        /// <summary>
        /// Writes one Ethernet link's section from kernel parameters, then the section of each of
        /// its sub-links. Existing keys are overwritten in place and missing ones are added.
        /// </summary>
        private void ResetEthernet(string filePath, int rowIndex)
        {
            string section = Convert.ToString(rowIndex + 1);

            SetValue(section, "Link Port", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 1)), filePath);
            SetValue(section, "IP Address", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 0)), filePath);
            SetValue(section, "Port", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 3)), filePath);
            SetValue(section, "Command Delay", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 4)), filePath);
            SetValue(section, "Retry Count", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 5)), filePath);
            SetValue(section, "Timeout", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 6)), filePath);
            SetValue(section, "Note Address", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 8)), filePath);
            // The enabled flag is written as 0 or 1 so that SetKenelParam can read it back with
            // Convert.ToInt32.
            SetValue(section, "Communication", Convert.ToString(Convert.ToInt32(PanelSim.psIsLinkEnabled(rowIndex, -1))), filePath);
            SetValue(section, "Source Port", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 2)), filePath);
            int subCount = PanelSim.psGetTotalSubLinks(rowIndex);
            if (subCount > 0)
            {
                for (int j = 0; j < subCount; j++)
                {
                    ResetSubEthernet(filePath, rowIndex, j);
                }
            }
        }


        /// <summary>
        /// Writes the six keys an Ethernet sub-link carries, using the same index pairs as subKeys
        /// and subParams in SetKenelParam.
        /// </summary>
        private void ResetSubEthernet(string filePath, int rowIndex, int subRowIndex)
        {
            string section = Convert.ToString(rowIndex + 1) + "-" + Convert.ToString(subRowIndex + 1);

            SetValue(section, "Communication", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 2)), filePath);                        
            SetValue(section, "Show Error Message", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 3)), filePath);
            SetValue(section, "Timeout", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 7)), filePath);
            SetValue(section, "Command Delay", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 8)), filePath);
            SetValue(section, "Network", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 9)), filePath);
            SetValue(section, "Priority", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 10)), filePath);
        }

        /// <summary>
        /// Writes one COM link's section, then the sections of all its sub-links.
        /// </summary>
        private void ResetCOM(string filePath, int rowIndex)
        {
            string section = Convert.ToString(rowIndex + 1);

            // The kernel port index is stored plus one, so kernel 0 is written as 1.
            SetValue(section, "Link Port", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 0) + 1), filePath);

            SetValue(section, "Panel Address", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 1)), filePath);
            SetValue(section, "PLC Address", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 2)), filePath);
            SetValue(section, "Baud Rate", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 3)), filePath);
            SetValue(section, "Data Bits", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 4)), filePath);
            SetValue(section, "Parity", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 5)), filePath);
            SetValue(section, "Stop Bits", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 6)), filePath);
            SetValue(section, "Command Delay", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 7)), filePath);
            SetValue(section, "Retry Count", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 8)), filePath);
            SetValue(section, "Timeout", Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 9)), filePath);
            SetValue(section, "Communication", Convert.ToString(Convert.ToInt32(PanelSim.psIsLinkEnabled(rowIndex, -1))), filePath);

            int subCount = PanelSim.psGetTotalSubLinks(rowIndex);
            if (subCount > 0)
            {
                for (int j = 0; j < subCount; j++)
                {
                    ResetSubCOM(filePath, rowIndex, j);
                }
            }
        }

        /// <summary>
        /// COM sub-links store just two keys, compared with six for Ethernet sub-links.
        /// </summary>
        private void ResetSubCOM(string filePath, int rowIndex, int subRowIndex)
        {
            string section = Convert.ToString(rowIndex + 1) + "-" + Convert.ToString(subRowIndex + 1);

            SetValue(section, "Communication", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 2)), filePath);
            SetValue(section, "Show Error Message", Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 3)), filePath);      
        }


        /// <summary>
        /// Writes one key through the API and returns the API's result as given.
        /// </summary>
        public long SetValue(string section, string key, string value, string filePath)
        {
            return WritePrivateProfileString(section, key, value, filePath);
        }

        /// <summary>
        /// Unlike GetValue, this does not reject a null section or key. A null is passed on to the
        /// API, which then lists names, and each listed name becomes one array element. A missing
        /// key gives a one-element array holding an empty string.
        /// </summary>
        public string[] GetValues(string section, string key, string filePath)
        {
            byte[] byBuffer;
            const int extendSize = 255;
            int ret;
            int index = 0;
            do
            {
                index++;
                int size = extendSize * index;
                byBuffer = new byte[size];
                ret = GetPrivateProfileString(section, key,
                    "", byBuffer, size, filePath);
            }
            while (ret == (extendSize * index) - 2);//如果真实字节码范围还在字节数组的范围内， 那么此次循环会结束

            for (int i = 0; i < ret; ++i)
            {
                //如果有0关键字，那么就替换为换行符
                if (byBuffer[i] == 0 && ret != i + 1 && byBuffer[i + 1] != 0)
                {
                    byBuffer[i] = 0x0A;
                }
                //如果a[i-1] 和a[i]都是0 那么就代表着结束，直接退出
                else if (i > 0 && byBuffer[i - 1] == 0 && byBuffer[i] == 0)
                {
                    break;
                }
            }

            string[] s;
            s = System.Text.Encoding.Default.GetString(byBuffer).Trim().Trim('\0').Split('\n');
            return s;
            
        }

        /// <summary>
        /// Returns only the first element from GetValues. For a present key that is its whole
        /// value, and for an absent key it is an empty string, so callers test Length rather than
        /// null.
        /// </summary>
        public string GetValue(string section, string key, string filePath)
        {
            if (section == null || key == null)
            {
                throw (new NullReferenceException("Section or Key"));
            }
            string[] s;
            s = GetValues(section, key, filePath);
            return s[0];          
        }

        #endregion
    }
}

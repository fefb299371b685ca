/*
 * Reads and writes Windows INI files through the kernel32 profile-string functions, and uses them
 * to choose an OEM display group at startup. AcitvateGroup's constructor opens ZALDELIX.ini in the
 * folder of the running executable. It reads a Display Group number to replace the default of 15
 * only when the PartnerOEM Type entry equals "oem" in any letter case.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ZwAppAuthManagedWnd
{
    class Ini
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileStringW(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileStringW(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        private string sPath = null;

        public Ini(string path)
        {
            sPath = path;
        }
        
        /// <summary>
        /// 向ini文件中写入内容
        /// </summary>
        /// <param name="section">section名称</param>
        /// <param name="key">类型kay</param>
        /// <param name="value">类型kay的值</param>
        public void WriteValue(string section,string key ,string value)
        {
            WritePrivateProfileStringW(section, key, value, this.sPath);
        }
        /// <summary>
        /// 读取ini文件的指定内容
        /// </summary>
        /// <param name="section">section名称</param>
        /// <param name="key">类型kay</param>
        /// <returns>返回类型kay的值</returns>
        public string ReadValue(string section, string key)
        {
            // The buffer holds 255 characters, and the API copies at most the size minus one plus
            // a terminator, so a longer value comes back cut to 254 characters. A missing file,
            // section or key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileStringW(section, key, "",temp, 255,this.sPath);
            return temp.ToString();
        }
    }
    public class AcitvateGroup
    {
        /// <summary>
        /// Stays at 15 unless the file exists, its type is OEM and it gives a nonzero group number.
        /// </summary>
        public int GroupValue = 15;
        public string ProductType = "";
        public AcitvateGroup()
        {
            try
            {

                string sAppProgramDir = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                sAppProgramDir = System.IO.Path.GetDirectoryName(sAppProgramDir);
                string FilePathName = sAppProgramDir + "\\ZALDELIX.ini";
                Ini ini = new Ini(FilePathName);
                if (ini != null)
                {
                    string ProductType = ini.ReadValue("PartnerOEM", "Type");
                    if (!string.IsNullOrEmpty(ProductType) && string.Compare(ProductType.ToLower(), "oem") == 0)
                    {
                        // Convert.ToInt32 throws on an empty or non-numeric entry, and the empty
                        // catch then leaves both fields at their defaults. For example, Group=3
                        // gives GroupValue 3 and ProductType as written in the file, such as
                        // "OEM".
                        int dwGroup = System.Convert.ToInt32(ini.ReadValue("Display", "Group"));
                        // Zero counts as unset, and ProductType is assigned only together with a
                        // nonzero group.
                        if (dwGroup != 0) 
                        {
                            GroupValue = dwGroup;
                            this.ProductType = ProductType;
                        }
                    }
                }
            }
            catch { }
        }
    }
}

/*
 * Checks a licence that is bound to the machine, using WMI hardware identifiers. The processor id,
 * the BIOS serial and the C: volume serial are each reduced by encode to five hex characters and
 * joined with '-'. Num shifts that code into a 20-character form to show to the user, and decode
 * shifts it back. Regsits recomputes the code with the licensed user name appended and compares
 * the result with LicNum from reg.lic. All members are static and no state is kept between calls.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Windows.Forms;
using System.Management;
using System.Web.Security;
using System.Security.Cryptography;

namespace IISBak
{
    public class Reg
    {
        /// <summary>
        /// 注册
        /// </summary>
        public static Boolean Regsits()
        {
            // reg.lic is looked up next to the executable. If the file is missing, the machine
            // counts as unregistered.
            if (File.Exists(Application.StartupPath + "//reg.lic") == false)
                return false;

            XmlDocument doc = new XmlDocument();
            FileStream stream = new FileStream(Application.StartupPath + "//reg.lic", FileMode.Open, FileAccess.Read, FileShare.None);
            StreamReader r = new StreamReader(stream);
            // The file content is wrapped in a root element so that LicUser and LicNum can sit as
            // sibling top-level elements. An empty file produces exactly <root></root> and counts
            // as unregistered.
            string text = "<root>" + r.ReadToEnd() + "</root>";
            if (text == "<root></root>")
                return false;
            stream.Close();
            r.Close();
            // Line breaks are removed before parsing. If LicUser or LicNum is missing,
            // SelectSingleNode returns null and reading InnerText throws.
            doc.LoadXml(text.Replace("\r\n", ""));
            string u = doc.SelectSingleNode("//LicUser").InnerText;
            string n = doc.SelectSingleNode("//LicNum").InnerText;
            // The expected key is the three hardware groups and the encoded user name joined by
            // '-', which gives four groups of five characters. It must match LicNum exactly,
            // including case.
            string getn = encode(GetCpuID()) + "-" + encode(GetBIOSNumber()) + "-" + encode(GetDeskID()) + "-" + encode(u);
            if (getn == n)
            {
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// 生成机器认证码
        /// </summary>
        public static string Num()
        {
            // Xencode drops the three dashes of the 23-character code and shifts each group by its
            // own offset, which produces the 20-character code.
            return Xencode(encode(GetCpuID()) + "-" + encode(GetBIOSNumber()) + "-" + encode(GetDeskID()));
        }
        /// <summary>
        /// 获取用户密钥
        /// </summary>
        /// <param name="lic">授权文件中的机器认证码</param>
        /// <param name="user">用户名</param>
        public static string GetNum(string lic, string user)
        {
            // decode restores the dashed hardware code from the 20-character form, and the encoded
            // user name is appended directly after it.
            return decode(lic) + encode(user);
        }
        /// <summary>
        /// 获取cpuID
        /// </summary>
        private static string GetCpuID()
        {
            try
            {
                ManagementClass mc = new ManagementClass("win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                string strCpuID = "";
                // With several processors, the last one enumerated wins. Any WMI failure returns
                // an empty string.
                foreach (ManagementObject mo in moc)
                {
                    strCpuID = mo["ProcessorId"].ToString();
                }
                return strCpuID;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取硬盘卷标号
        /// </summary>
        private static string GetDeskID()
        {
            string HDInfo = "";
            ManagementClass cimobject1 = new ManagementClass("win32_logicaldisk");
            ManagementObjectCollection moc1 = cimobject1.GetInstances();
            foreach (ManagementObject mo1 in moc1)
            {
                // Only the drive whose DeviceID is C: is used. If there is no such drive, the
                // result stays empty.
                if (mo1["DeviceID"].ToString() == "C:")
                {
                    HDInfo = mo1["VolumeSerialNumber"].ToString();
                    break;
                }

            }
            return HDInfo;
        }
        /// <summary>
        /// 获取BIOS
        /// </summary>
        private static string GetBIOSNumber()
        {
            ManagementObjectSearcher Info = new ManagementObjectSearcher("Select   SerialNumber   From   Win32_BIOS");
            String ComNumber = null;
            // The last row returned wins. If there are no rows, the method returns null.
            foreach (ManagementObject ManObj in Info.Get())
            {
                ComNumber = ManObj["SerialNumber"].ToString();
            }
            return ComNumber;

        }
        /// <summary>
        /// md5加密
        /// </summary>
        private static string encode(string str)
        {
            string Result = "";
            // Only the first five characters are used, and each is hashed separately with MD5. The
            // first hex digit of each digest is kept, so the result is always five characters from
            // 0-9 and A-F. An input shorter than five characters throws.
            for (int i = 0; i < 5; i++)
            {
                Result += FormsAuthentication.HashPasswordForStoringInConfigFile(str[i].ToString(), "MD5").Substring(0, 1);
            }
            return Result;
        }
        /// <summary>
        /// ascII加密
        /// </summary>
        private static string Xencode(string str)
        {
            string Result = "";

            try
            {
                // Positions 5, 11 and 17 hold the '-' separators and are skipped. The four groups
                // are shifted by +1, -1, +5 and -8; for example, '3' at index 0 becomes '4', and
                // 'A' at index 18 becomes '9'.
                for (int i = 0; i < 5; i++)
                {
                    Result += (char)(str[i] + 1);
                }
                for (int i = 6; i < 11; i++)
                {
                    Result += (char)(str[i] - 1);
                }
                for (int i = 12; i < 17; i++)
                {
                    Result += (char)(str[i] + 5);
                }
                for (int i = 18; i < 23; i++)
                {
                    Result += (char)(str[i] - 8);
                }
                return Result;
            }
            catch
            {
                // An input shorter than 23 characters stops the loops, and the characters shifted
                // so far are returned.
                return Result;
            }
        }
        /// <summary>
        /// ascII解密
        /// </summary>
        private static string decode(string str)
        {
            string Result = "";
            try
            {
                // Reverses Xencode. It reads five characters per group, applies -1, +1, -5 and +8,
                // and puts '-' back between groups, so decode(Xencode(code)) returns the original
                // dashed code.
                for (int i = 0; i < 5; i++)
                {
                    Result += (char)(str[i] - 1);
                }
                Result += "-";
                for (int i = 5; i < 10; i++)
                {
                    Result += (char)(str[i] + 1);
                }
                Result += "-";
                for (int i = 10; i < 15; i++)
                {
                    Result += (char)(str[i] - 5);
                }
                Result += "-";
                for (int i = 15; i < 20; i++)
                {
                    Result += (char)(str[i] + 8);
                }
                return Result;
            }
            catch
            {
                // An input shorter than 20 characters returns the part decoded before the index
                // failed.
                return Result;
            }
        }
    }
}

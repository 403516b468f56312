/*
 * Turns start-at-logon on or off for an executable through the current user's Run registry key,
 * and reports whether that key currently points at a given path. Both methods first check that the
 * file exists. Any failure is logged to Regedit.txt and returns false. The key is always closed in
 * finally.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace ZalveNix
{
    /// <summary>
    /// 操作注册表
    /// </summary>
    class CRegistry
    {
        /// <summary>
        /// Value name under the Run key; there is only one such value per key, so setting it again
        /// replaces the earlier path.
        /// </summary>
        private static string name = "ZalveNix";
        private static string regKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// 设置开机启动
        /// </summary>
        /// <param name="fileName">输入EXE的全路径</param>
        /// <param name="isAutoRun"></param>
        /// <returns></returns>
        public static bool SetAutoRun(string fileName, bool isAutoRun)
        {
            RegistryKey reg = null;
            try
            {
                if (!File.Exists(fileName))
                    throw new Exception("该文件不存在!");
                reg = Registry.CurrentUser.OpenSubKey(regKey, true);
                if (reg == null)
                    reg = Registry.CurrentUser.CreateSubKey(regKey);
                // Enabling stores the full path as the value's data, which GetAutoRun later
                // compares against.
                if (isAutoRun)
                    reg.SetValue(name, fileName);
                else
                    reg.DeleteValue(name, false);  //name是要卸载的键
                return true;
            }
            catch (Exception ex)
            {
                WriteLog.Write("Regedit.txt", "无注册表权限", ex);
                return false;
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
        }

        /// <summary>
        /// 获取开机启动状态
        /// </summary>
        /// <param name="fileName">EXE的全路径</param>
        /// <returns></returns>
        public static bool GetAutoRun(string fileName)
        {
            RegistryKey reg = null;
            try
            {
                if (!File.Exists(fileName))
                    throw new Exception("该文件不存在!");
                reg = Registry.CurrentUser.OpenSubKey(regKey, true);
                if (reg == null)
                    return false;
                var value = reg.GetValue(name);
                // Case is ignored, so C:\App\a.exe and c:\app\A.EXE count as the same
                // registration.
                if (value != null && String.Equals(value.ToString(), fileName,
                                  StringComparison.OrdinalIgnoreCase))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                WriteLog.Write("Regedit.txt", "无注册表权限", ex);
                return false;
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
        }
    }
}

/*
 * Creates a .lnk beside an executable through the Windows Script Host COM shell, and reads a
 * shortcut's target back. It also copies such a shortcut into the user's Startup folder or deletes
 * it from there. Write returns the path that SetStart and DelStart then expect, and both use only
 * its file name.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;

namespace ZalveNix
{
    /// <summary>
    /// 建立快捷方式
    /// </summary>
    class CShortcut
    {
        /// <summary>
        /// 返回完整路径
        /// </summary>
        /// <param name="pathexe"></param>
        /// <param name="lnkName">xx快捷方式.lnk</param>
        /// <returns></returns>
        public string Write(string pathexe, string lnkName)
        {
            try
            {
                string path = Path.GetDirectoryName(pathexe);
                string pathCut = Path.Combine(path, lnkName);

                WshShell shell = new WshShell();
                IWshShortcut shortcut;
                // CreateShortcut only prepares the object for this path; nothing is written until
                // Save.
                shortcut = (IWshShortcut)shell.CreateShortcut(pathCut);

                shortcut.TargetPath = pathexe; // exe的完整本地绝对路径；或者可以是system32里面的cmd
                shortcut.Description = lnkName; // 提示信息
                shortcut.IconLocation = pathexe + ", 0"; // exe里面图标编号，从0开始
                shortcut.Save();

                return pathCut;
            }
            catch (Exception ex)
            {
                WriteLog.Write("run.txt", "Create Shortcut", ex);
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // Failure is logged and shown, and an empty string is returned, so callers must
                // check for it before using the path.
                return "";
            }
        }

        public string Read(string pathCut)
        {
            WshShell shell = new WshShell();
            IWshShortcut cut = (IWshShortcut)shell.CreateShortcut(pathCut);
            if (cut != null)
            {
                string exe = cut.TargetPath;
                return exe;
            }
            return "";
        }

        public void SetStart(string pathCut)
        {
            // Overwrites any shortcut of the same name already in Startup, so C:\App\x.lnk lands
            // as Startup\x.lnk.
            System.IO.File.Copy(pathCut, Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\" + Path.GetFileName(pathCut), true);
        }

        public void DelStart(string pathCut)
        {
            System.IO.File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\" + Path.GetFileName(pathCut));
        }

        public string GetCutFullPath(string name)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\" + name;
        }
    }
}

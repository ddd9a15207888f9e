/*
 * Turns starting at logon on or off by managing shortcuts in the user's Startup folder that point
 * at the running executable. SetMeAutoStart scans that folder, reading each .lnk target through
 * the Windows Script Host COM object. When enabling, it keeps exactly one matching shortcut; when
 * disabling, it removes every match. Shortcuts with other targets are not touched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace ShortCutHelper.Util
{
    public class StartManager
    {
        private static string SystemStartPath { get => Environment.GetFolderPath(Environment.SpecialFolder.Startup); }
        /// <summary>
        /// Full path of the running executable, compared against shortcut targets.
        /// </summary>
        private static string AppAllPath { get => Process.GetCurrentProcess().MainModule.FileName; }
        private const string QuickName = "ShortCutManager";
        private static string DesktopPath { get => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
        /// <summary>
        /// 开机/取消 启动
        /// </summary>
        /// <param name="onOff">true时设置开机启动，false时取消开机启动</param>
        public static void SetMeAutoStart(bool onOff = true)
        {
            if (onOff)
            {
                //设置开机启动   
                List<string>? quicks = GetQuickFromFolder(SystemStartPath, AppAllPath);

                // Exactly one match is left as it is.
                if (quicks.Count >= 2)
                {
                    //删除多余的（只保留1个快捷方式）  
                    var n = quicks.Count - 1;
                    // With three matches, n is 2, so indexes 1 and 2 are deleted and the first
                    // stays.
                    for (var i = 1; i <= n; i++)
                    {
                        DeleteFile(quicks[i]);
                    }
                }
                else if (quicks.Count < 1)
                {
                    //创建快捷方式    
                    CreateShortcut(SystemStartPath, QuickName, AppAllPath);
                }
            }
            else
            {
                //取消开机启动   
                List<string>? quicks = GetQuickFromFolder(SystemStartPath, AppAllPath);

                // Disabling deletes every shortcut whose target is this executable, whoever
                // created it.
                if (quicks.Count > 0)
                {
                    for (var i = 0; i < quicks.Count; i++)
                    {
                        DeleteFile(quicks[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Writes directory\shortcutName.lnk pointing at targetPath, with the target's folder as
        /// working directory and the target's own icon unless another is given. Any exception is
        /// swallowed and reported as false.
        /// </summary>
        private static bool CreateShortcut(string directory, string shortcutName, string targetPath,
                                    string? description = null, string? iconLocation = null)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                string shortcutPath = Path.Combine(directory, $"{shortcutName}.lnk");

                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();

                IWshRuntimeLibrary.IWshShortcut shortcut =
                    (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);

                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
                // WindowStyle 1 opens the program in a normal window.
                shortcut.WindowStyle = 1;
                shortcut.Description = description;
                shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;

                shortcut.Save();
                return true;
            }
            catch (Exception)
            {
            }
            return false;

        }
        private static List<string> GetQuickFromFolder(string directory, string targetPath)
        {
            List<string> quicks = new List<string>();
            quicks.Clear();

            // Only .lnk files directly in the folder are searched.
            string[] files = Directory.GetFiles(directory, "*.lnk");
            if (files == null || files.Length < 1)
            {
                return quicks;
            }
            for (var i = 0; i < files.Length; i++)
            {
                // Targets are compared with the executable path by exact, case-sensitive string
                // equality.
                if (GetAppPathFromQuick(files[i]) == targetPath)
                {
                    quicks.Add(files[i]);
                }
            }

            return quicks;
        }
        private static string GetAppPathFromQuick(string shortcutPath)
        {
            if (File.Exists(shortcutPath))
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut =
                    (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                return shortcut.TargetPath;
            }
            // A missing file yields an empty target, which matches no executable path.
            return "";

        }


        private static void DeleteFile(string path)
        {
            FileAttributes attr = File.GetAttributes(path);
            // Only attributes equal to Directory alone take the recursive branch; a shortcut file
            // goes to File.Delete.
            if (attr == FileAttributes.Directory)
            {
                Directory.Delete(path, true);
            }
            else
            {
                File.Delete(path);
            }
        }
    }
}

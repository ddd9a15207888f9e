// Stand-in for the Windows Script Host Object Model (IWshRuntimeLibrary), a Windows COM library,
// compiled off Windows only. It holds just what StartManager calls: a shortcut file here holds
// its target path as plain text.
#nullable disable
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string path;
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public WshShortcut(string path)
            {
                this.path = path;
                TargetPath = File.Exists(path) ? File.ReadAllText(path) : "";
            }

            public void Save()
            {
                File.WriteAllText(path, TargetPath);
            }
        }
    }
}

/*
 * Holds delegate types; DownLoadFinished carries the download-completed callback.
 */
namespace ShortCutHelper.Util
{
    public class DelegateManager
    {
        public delegate void DownLoadFinished();
        public delegate void Filereplace();
        public DelegateManager() { }
    }
}

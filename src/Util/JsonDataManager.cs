/*
 * Holds the parsed subscription and decides whether a finished download replaces it.
 */
using ShortCutHelper.Model;
using Newtonsoft.Json;

namespace ShortCutHelper.Util
{
    public class JsonDataManager
    {
        public DataJson? Djson { get; set; }
        public DelegateManager.DownLoadFinished DownLoadFinishedDelegate;
        public JsonDataManager()
        {
            var fmanager = new FileManager();
            Djson = JsonConvert.DeserializeObject<DataJson>(fmanager.FileText())!;
            DownLoadFinishedDelegate = new DelegateManager.DownLoadFinished(JudgeDownLoadFile);
        }


        /// <summary>
        /// Replaces the local file only when the downloaded file has a version that differs from
        /// the loaded one. A local 0.0.1 and a remote 0.0.2 swap the files and reload; an equal or
        /// absent version leaves the local file as it is.
        /// </summary>
        private void JudgeDownLoadFile()
        {
            var fmanger = new FileManager();
            DataJson newDjson = JsonConvert.DeserializeObject<DataJson>(fmanger.RemoteSubText())!;
            if ((newDjson?.Version) != null && (newDjson.Version != Djson!.Version))
            {
                fmanger.ReplaceSub();
                Djson = JsonConvert.DeserializeObject<DataJson>(fmanger.FileText());
            }
        }

    }
}

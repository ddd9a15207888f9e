/*
 * Shape of the subscription JSON: a version string, per-application shortcut sets matched by name,
 * and a default set. Each set is a list of classifications, each holding key and detail pairs.
 */
using System.Collections.Generic;

namespace ShortCutHelper.Model
{
    public class DataJson
    {
        /// <summary>
        /// Compared against the downloaded file to decide whether that file replaces the local one.
        /// </summary>
        public string? Version { get; set; }
        public List<AppsList>? Apps { get; set; }
        public DefaultModel? Default { get; set; }

        public class AppsList
        {
            public string? Name { get; set; }
            public List<AppkeysList>? Appkeys { get; set; }
        }
        public class DefaultModel
        {
            public List<AppkeysList>? Appkeys { get; set; }
        }
        public class AppkeysList
        {
            public string? Classification { get; set; }
            public List<KeysStruct>? Keys { get; set; }
            public class KeysStruct
            {
                public string? Key { get; set; }
                public string? Detail { get; set; }
            }
        }

    }
}

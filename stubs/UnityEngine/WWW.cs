// Unity engine stand-in: WWW. There is no network here, so every request ends at once with an error.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { }

        public string error => "Cannot resolve destination host";

        public string text => "";

        public override bool keepWaiting => false;
    }
}

// Stand-in for the engine's WWW download. The servers the game names can't be had: a URL is answered from the folder
// the host names (Host.WebFolder, as <folder>/<host>/<path>), so nothing leaves this machine; without one it fails.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            string file = Host.WebFolder == null ? null : Path.Combine(Host.WebFolder, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (file != null && File.Exists(file)) text = File.ReadAllText(file);
            else
            {
                text = "";
                error = "Couldn't resolve host '" + uri.Host + "'";
            }
        }
    }
}

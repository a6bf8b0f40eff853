// Stand-in for Unity's WWW (the network, plain stand-in): file:// reads the file, other URLs answer from published content or reachable hosts, a frame later.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WWW implements IDisposable; this stub does not, so a using block around it does not
    /// compile.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        byte[] body = new byte[0];
        Texture2D publishedTexture;
        AssetBundle bundle;
        bool cached;

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            Engine.Later(Answer);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // version is ignored here, as is the crc of the overload below; Unity uses version to
            // choose the cached copy and checks the bundle against a nonzero crc.
            return new WWW(url) { cached = true };
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return LoadFromCacheOrDownload(url, version);
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public float progress
        {
            // Unity reports partial progress while downloading; here progress jumps from 0 to 1
            // once Answer has run.
            get { return isDone ? 1f : 0f; }
        }

        public byte[] bytes
        {
            get { return body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(body); }
        }

        public Texture2D texture
        {
            get
            {
                if (publishedTexture != null)
                {
                    return publishedTexture;
                }
                Texture2D made = new Texture2D(2, 2);
                made.LoadImage(body);
                return made;
            }
        }

        // A bundle is art: whatever answered, a placeholder bundle named after the URL's last segment.
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || error != null)
                {
                    return null;
                }
                if (bundle == null)
                {
                    bundle = AssetBundle.Placeholder(url);
                }
                return bundle;
            }
        }

        void Answer()
        {
            isDone = true;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = new Uri(url).LocalPath;
                if (File.Exists(path))
                {
                    body = File.ReadAllBytes(path);
                }
                else
                {
                    error = "Couldn't open file " + path;
                }
                return;
            }
            // A cached bundle loads without the network.
            if (cached)
            {
                return;
            }
            string host;
            try
            {
                host = new Uri(url).Host;
            }
            catch (UriFormatException)
            {
                error = "<url> malformed";
                return;
            }
            object content;
            if (!Engine.NetworkOn)
            {
                error = "Cannot resolve destination host";
            }
            else if (Engine.Published.TryGetValue(url, out content))
            {
                if (content is string)
                {
                    body = Encoding.UTF8.GetBytes((string)content);
                }
                else if (content is byte[])
                {
                    body = (byte[])content;
                }
                else
                {
                    publishedTexture = content as Texture2D;
                }
            }
            else if (!Engine.ReachableHosts.Contains(host))
            {
                bool known = false;
                foreach (string published in Engine.Published.Keys)
                {
                    Uri other;
                    known |= Uri.TryCreate(published, UriKind.Absolute, out other) && other.Host == host;
                }
                error = known ? "404 Not Found" : "Cannot resolve destination host";
            }
        }
    }
}

// Stand-in for UnityEngine.WWW: a real download, through System.Net.Http for http(s) addresses and a file read
// for file:// ones. The request starts in the constructor on a worker thread; the first time the game asks
// whether it is done (or reads a result), it waits for the answer (15 seconds at most), so a coroutine that
// yields the WWW resumes in the next frame, whatever the network's timing. A failure is never an exception. The
// host's network setting (Redirects, like a hosts file) points an address the game names at this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, the download is already complete, or has given up, by the time any
    /// member answers.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        private readonly string urlValue;
        private readonly Task<Result> request;
        private Texture2D textureValue;

        private sealed class Result
        {
            public byte[] bytes = new byte[0];
            public string error;
        }

        /// <summary>Address prefixes and what they stand for on this machine (a folder's file:// URL or a loopback server).</summary>
        public static readonly Dictionary<string, string> Redirects = new Dictionary<string, string>();

        public WWW(string url)
        {
            urlValue = url ?? string.Empty;
            foreach (KeyValuePair<string, string> redirect in Redirects)
            {
                if (urlValue.StartsWith(redirect.Key)) urlValue = redirect.Value + urlValue.Substring(redirect.Key.Length);
            }
            request = Task.Run(() => Fetch(urlValue));
        }

        public bool isDone
        {
            get
            {
                // Blocks until the download ends or Wait gives up, then reports true even after a
                // timeout; Unity's isDone returns at once.
                Wait();
                return true;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        public byte[] bytes { get { return Wait().bytes; } }

        /// <summary>Why the download failed (a missing file, an error status, no answer); null when it succeeded.</summary>
        public string error { get { return Wait().error; } }

        /// <summary>The downloaded bytes as UTF-8 text (a byte-order mark dropped).</summary>
        public string text
        {
            get
            {
                byte[] data = Wait().bytes;
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        /// <summary>The downloaded image (its size read from a PNG or JPEG header; 8 x 8 when it is no image, as in Unity).</summary>
        public Texture2D texture
        {
            get
            {
                if (textureValue == null)
                {
                    int w, h;
                    if (!ImageSize(Wait().bytes, out w, out h))
                    {
                        w = 8;
                        h = 8;
                    }
                    // Only the size comes from the bytes; no pixels are loaded, unlike Unity,
                    // which decodes the image into the texture.
                    textureValue = new Texture2D(w, h);
                    textureValue.name = Path.GetFileNameWithoutExtension(urlValue);
                }
                return textureValue;
            }
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose aborts a download still running.
        /// </summary>
        public void Dispose() { }

        private Result Wait()
        {
            try
            {
                if (request.Wait(TimeSpan.FromSeconds(20))) return request.Result;
            }
            catch (AggregateException)
            {
            }
            return new Result { error = "no answer" };
        }

        private static Result Fetch(string url)
        {
            Result result = new Result { error = "cannot fetch " + url };
            try
            {
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return result;
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (!File.Exists(path)) return result;
                    result.bytes = File.ReadAllBytes(path);
                    result.error = null;
                    return result;
                }
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return result;
                using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
                {
                    result.bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    result.error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                result.bytes = new byte[0];
                result.error = e.Message;
            }
            return result;
        }

        private static bool ImageSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return width > 0 && height > 0;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }
}

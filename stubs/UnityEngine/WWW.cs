// Stand-in for Unity's WWW (Unity is the host and is not rebuilt here): reads http(s):// with
// HttpClient and file:// from disk; a coroutine that yields it resumes when it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly Task task;

        public string url { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }

        public bool isDone
        {
            get { return task == null || task.IsCompleted; }
        }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                    text = File.ReadAllText(new Uri(url).LocalPath);
                else if (url.StartsWith("http://") || url.StartsWith("https://"))
                    task = Task.Run(() => Fetch(url));
                else
                    error = "unsupported URL";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        // The HttpClient is released when the fetch ends, so nothing is left to free here.
        public void Dispose()
        {
        }

        async Task Fetch(string address)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    HttpResponseMessage response = await client.GetAsync(address);
                    if (response.IsSuccessStatusCode)
                        text = await response.Content.ReadAsStringAsync();
                    else
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

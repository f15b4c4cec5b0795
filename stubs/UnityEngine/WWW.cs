// Stand-in for Unity's WWW (no Unity here): a real HTTP GET run in the background; isDone and error (null on
// success); Dispose aborts a request still in flight. A coroutine that yields it resumes once the request has ended
// (the frame waits for it). While a request is in flight the player's frames take their real time; while the player
// is offline a request fails.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        internal static bool offline;
        static int inFlight;
        readonly Task request;
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        string failure;

        public WWW(string url)
        {
            Interlocked.Increment(ref inFlight);
            request = Task.Run(() => Fetch(url));
        }

        internal static bool InFlight
        {
            get { return Volatile.Read(ref inFlight) > 0; }
        }

        async Task Fetch(string url)
        {
            try
            {
                if (offline)
                {
                    throw new HttpRequestException("Cannot resolve destination host");
                }
                using (HttpResponseMessage response = await client.GetAsync(url, abort.Token))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                Interlocked.Decrement(ref inFlight);
            }
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public void Dispose()
        {
            abort.Cancel();
        }

        internal void Wait()
        {
            request.Wait();
        }
    }
}

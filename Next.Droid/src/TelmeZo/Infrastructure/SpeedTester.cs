using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;

namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// Class use to get speed of internet
    /// </summary>
    public class SpeedTester
    {
        /// <summary>
        /// Created fresh on each BeginSpeedTest, so a finish without a begin leaves it null and
        /// FinishSpeedTest returns null.
        /// </summary>
        Stopwatch stopWatch;
        /// <summary>
        /// Holds the byte count between begin and finish; stays null when the response has no
        /// Content-Length, which makes the rate null.
        /// </summary>
        private long? totalBytes = null;

        private readonly string defaultUrl;

        private readonly HttpMessageHandler httpMessageHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpeedTester" /> class.
        /// </summary>
        /// <param name="messageHandler">Http Message handler instance</param>
        /// <param name="defaultUrl">Default Url to download</param>
        public SpeedTester(HttpMessageHandler messageHandler, string defaultUrl = null)
        {
            this.defaultUrl = defaultUrl;
            httpMessageHandler = messageHandler;
        }

        /// <summary>
        /// Measure speed and returns number of bytes per second
        /// </summary>
        /// <returns>Speed in bytes per second</returns>
        public async Task<long?> Test()
        {
            return await Test(defaultUrl);
        }

        /// <summary>
        /// Measure speed and returns number of bytes per second
        /// </summary>
        /// <returns>Speed in bytes per second</returns>
        public async Task<long?> Test(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            long? rate = null;
            // The client is built on the injected handler and leaves it undisposed, so later calls
            // can use it again.
            using (HttpClient client = new HttpClient(httpMessageHandler, false))
            {
                using (var requestMesssage = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    // No-cache asks intermediaries not to serve a cached copy, so the timing
                    // reflects a real download.
                    requestMesssage.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue
                    {
                        NoCache = true,
                    };

                    // Begin speed test
                    BeginSpeedTest();

                    // SendAsync without a completion option buffers the whole body by default, so
                    // the stopwatch covers the download and not just the headers.
                    var response = await client.SendAsync(requestMesssage);
                    // Only the declared length is used, not the bytes actually read; a missing
                    // header gives a null rate.
                    totalBytes = response.Content.Headers.ContentLength;

                    // End speed test
                    rate = FinishSpeedTest();
                    response.Dispose();
                }
            }

            return rate;
        }

        /// <summary>
        /// Begins the speed test.
        /// </summary>
        /// <param name="totalBytes">The total bytes.</param>
        public void BeginSpeedTest(long? totalBytes = default)
        {
            if (totalBytes != null)
            {
                this.totalBytes = totalBytes;
            }

            stopWatch = new Stopwatch();
            stopWatch.Start();
        }

        /// <summary>
        /// Finishes the speed test.
        /// </summary>
        /// <param name="totalBytes">The total bytes.</param>
        /// <returns>Returns the data transfer rate in bytes.</returns>
        public long? FinishSpeedTest(long? totalBytes = default)
        {
            long? dataRate = default;

            // A null argument keeps the count set earlier, so callers can supply bytes at either
            // begin or finish.
            if (totalBytes != null)
            {
                this.totalBytes = totalBytes;
            }

            // Returns null when BeginSpeedTest was never called or the test already finished.
            if (stopWatch?.IsRunning ?? false)
            {
                // Calculate data transfer rate
                stopWatch.Stop();
                // Milliseconds are whole numbers, so a download under 1 ms gives zero seconds and
                // the division yields infinity.
                dataRate = CalculateDataTransferRate(stopWatch.ElapsedMilliseconds / 1000d);
            }

            return dataRate;
        }

        private long? CalculateDataTransferRate(double elapsedTimeSeconds)
        {
            long? transferRate = null;
            if (totalBytes.HasValue)
            {
                // Despite the name this is still bytes, so the result is bytes per second; for
                // example 2,000,000 bytes over 0.5 s gives 4,000,000.
                double? totalBits = totalBytes;
                double elapsedTime = elapsedTimeSeconds;
                // Truncation drops the fraction: 1,000 bytes over 0.3 s gives 3333.
                transferRate = (long)Math.Truncate(totalBits.HasValue ? totalBits.Value / elapsedTime : 0);
            }

            return transferRate;
        }
    }
}

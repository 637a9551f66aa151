/*
 * Tests RequestMonitorHandler, a CefSharp request handler that hands text and JSON response bodies
 * to a ResponseAction callback. GetResourceResponseFilter decides by MIME type whether to return a
 * filter at all. The filter copies each chunk from input to output, capped by the output's
 * capacity, then passes the URL, MIME type and copied bytes to the callback. A throwing callback
 * turns into an Error status with zero counts, and a null input ends with Done.
 */
using System;
using System.IO;
using System.Text;
using CefSharp;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class RequestMonitorHandlerTests
    {
        /// <summary>
        /// Carries only the URL these tests set on a request.
        /// </summary>
        private class Request : IRequest
        {
            public string Url { get; set; }
        }

        /// <summary>
        /// Carries only the MIME type these tests vary.
        /// </summary>
        private class Response : IResponse
        {
            public string MimeType { get; set; }
        }

        private static IResponseFilter FilterFor(RequestMonitorHandler handler, string mimeType)
        {
            // The first three arguments are passed as null, and every filter here is built for the
            // same URL.
            return handler.GetResourceResponseFilter(null, null, null, new Request { Url = "http://localhost/data" }, new Response { MimeType = mimeType });
        }

        [Fact]
        public void GetResourceResponseFilter_FiltersTextAndJsonOnly()
        {
            var handler = new RequestMonitorHandler();

            Assert.NotNull(FilterFor(handler, "text/html"));
            // Upper-case "JSON" still gets a filter, so the MIME check ignores case.
            Assert.NotNull(FilterFor(handler, "application/JSON"));
            Assert.Null(FilterFor(handler, "image/png"));
        }

        [Fact]
        public void Filter_CopiesTheChunkAndHandsUrlMimeTypeAndBytesToTheAction()
        {
            string url = null, mimeType = null;
            byte[] data = null;
            // The callback stores its three arguments in locals so the test can check what the
            // filter passed.
            var handler = new RequestMonitorHandler { ResponseAction = (u, m, d) => { url = u; mimeType = m; data = d; } };
            var body = Encoding.UTF8.GetBytes("{\"a\":1}");
            // 4096 bytes is far more than the 7-byte body, so the whole chunk fits in one call.
            var output = new byte[4096];
            var filter = FilterFor(handler, "application/json");

            // InitFilter must report true before Filter is called.
            Assert.True(filter.InitFilter());
            var status = filter.Filter(new MemoryStream(body), out var read, new MemoryStream(output), out var written);

            Assert.Equal(FilterStatus.Done, status);
            Assert.Equal(body.Length, read);
            Assert.Equal(body.Length, written);
            // Only the first body.Length bytes of the output are compared, since the rest stays
            // zero.
            Assert.Equal(body, output[..body.Length]);
            Assert.Equal("http://localhost/data", url);
            Assert.Equal("application/json", mimeType);
            Assert.Equal(body, data);
        }

        [Fact]
        public void Filter_ChunkLargerThanTheOutputReadsAndWritesOnlyWhatTheOutputHolds()
        {
            byte[] data = null;
            var handler = new RequestMonitorHandler { ResponseAction = (u, m, d) => data = d };
            var body = Encoding.UTF8.GetBytes("0123456789");
            // Output holds 4 of the 10 body bytes, so one call should move exactly 4.
            var output = new byte[4];

            var status = FilterFor(handler, "text/plain").Filter(new MemoryStream(body), out var read, new MemoryStream(output), out var written);

            Assert.Equal(FilterStatus.Done, status);
            // Read equals written: the filter consumes no more input than it can write, leaving
            // bytes 4 to 9 for a later call.
            Assert.Equal(4, read);
            Assert.Equal(4, written);
            Assert.Equal(body[..4], output);
            // The callback sees just the 4 bytes copied, not the whole body.
            Assert.Equal(body[..4], data);
        }

        [Fact]
        public void Filter_ActionThatThrowsGivesErrorWithNothingReadOrWritten()
        {
            var handler = new RequestMonitorHandler { ResponseAction = (u, m, d) => throw new InvalidOperationException() };
            var filter = FilterFor(handler, "text/plain");

            var status = filter.Filter(new MemoryStream(new byte[] { 1, 2, 3 }), out var read, new MemoryStream(new byte[16]), out var written);

            Assert.Equal(FilterStatus.Error, status);
            // Both counts are zero even though 3 input bytes were available, so a failure reports
            // nothing consumed.
            Assert.Equal(0, read);
            Assert.Equal(0, written);
        }

        [Fact]
        public void Filter_NullInputGivesDone()
        {
            var filter = FilterFor(new RequestMonitorHandler(), "text/plain");

            // A null input stream is not an error; the filter simply ends.
            Assert.Equal(FilterStatus.Done, filter.Filter(null, out var read, new MemoryStream(new byte[16]), out var written));
            Assert.Equal(0, read + written);
        }
    }
}

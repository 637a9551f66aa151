/*
 * Passes a browser response through unchanged and hands each copied chunk to a callback, along
 * with the request URL and MIME type given at construction. The browser calls Filter repeatedly.
 * Each call copies what fits into the output buffer and reports the same count as read and as
 * written.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DORREVEX.DF.Presentation.ViewControl
{
    class ResponseMonitorFilter : IResponseFilter
    {
        private Action<string, string, byte[]> _action;
        private string _url;
        private string _mimeType;
        public ResponseMonitorFilter(string url, string mimeType, Action<string, string, byte[]> action)
        {
            _url = url;
            _mimeType = mimeType;
            _action = action;
        }
        public FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten)
        {
            try
            {
                // A null input means no data remains, so the filter reports completion with
                // nothing read or written.
                if (dataIn == null)
                {
                    dataInRead = 0;
                    dataOutWritten = 0;

                    return FilterStatus.Done;
                }

                // Reads no more than the output holds; for example 5000 bytes in and a 4096-byte
                // output buffer read and write 4096, and the browser passes the rest in the next call.
                dataInRead = Math.Min(dataIn.Length, dataOut.Length);
                dataOutWritten = dataInRead;

                var data = ReadAllBytes(dataIn).Take((int)dataInRead).ToArray();

                if (data.Length != 0)
                {
                    dataOut.Write(data, 0, data.Length);
                }

                // The callback runs once per Filter call, even with an empty array when no bytes
                // were copied.
                if (_action != null)
                {
                    _action(_url, _mimeType, data);
                }
            }
            catch (Exception)
            {
                // Any exception reports zero bytes and an Error status to the browser instead of
                // propagating.
                dataInRead = 0;
                dataOutWritten = 0;
                return FilterStatus.Error;
            }

            return FilterStatus.Done;
        }

        /// <summary>
        /// 读取全部文件
        /// </summary>
        /// <param name="ms">文件流</param>
        /// <returns>字节数组</returns>
        private byte[] ReadAllBytes(Stream ms)
        {
            var list = new List<byte>();

            do
            {
                // Each buffer is sized to the stream's full length. The loop ends when Read
                // returns zero, so an empty stream yields an empty array.
                var buff = new byte[ms.Length];

                int byteRead = ms.Read(buff, 0, buff.Length);

                if (byteRead <= 0)
                {
                    break;
                }

                list.AddRange(buff.Take(byteRead));
            }
            while (ms.CanRead == true);

            return list.ToArray();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns>是否成功</returns>
        public bool InitFilter()
        {
            // Returning true tells the browser the filter is ready to receive data.
            return true;
        }

        public void Dispose()
        {
        }
    }
}

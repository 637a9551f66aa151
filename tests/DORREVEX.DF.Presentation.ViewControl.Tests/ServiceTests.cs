/*
 * Tests file and foundation services against real files written to the temp folder. FileTextReader
 * must pick the encoding from a byte order mark and report failure for a missing file.
 * Language.Get looks up a localized string and returns the key itself when none exists.
 * ExifManagerExtension runs exiftool over a file and returns its report, or empty text for a
 * missing file.
 */
using System;
using System.IO;
using System.Text;
using DORREVEX.DF.Domain;
using DORREVEX.DF.FileService;
using DORREVEX.DF.FoundationService.Localization;
using DORREVEX.DF.PersistableService;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Each call makes a fresh folder named by a new GUID, so tests writing the same file name
        /// never clash; the folders are not removed afterwards.
        /// </summary>
        private static string WriteTempFile(string name, byte[] bytes)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Theory]
        [InlineData("utf-8")]
        [InlineData("utf-16")]
        public void FileTextReader_ReadsTextByItsByteOrderMark(string encodingName)
        {
            var encoding = Encoding.GetEncoding(encodingName);
            // A UTF-8 preamble is three bytes and the .NET UTF-16 preamble two, so the reader sees
            // a different mark per case; Concat binds to ByteArrayExtension over LINQ because
            // byte[] is the more specific type, giving the byte[] WriteAllBytes needs.
            var path = WriteTempFile("bom.txt", encoding.GetPreamble().Concat(encoding.GetBytes("文件 text")));

            // The reader takes a FileX and reports success through the out flag rather than by
            // throwing.
            var text = new FileTextReader().ReadText(new FileX { FullPath = path }, out var isSuccess);

            Assert.True(isSuccess);
            Assert.Equal("文件 text", text);
        }

        [Fact]
        public void FileTextReader_MissingFileGivesFalseAndEmptyText()
        {
            // A fresh GUID path names a file that does not exist.
            var text = new FileTextReader().ReadText(new FileX { FullPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) }, out var isSuccess);

            Assert.False(isSuccess);
            Assert.Equal(string.Empty, text);
        }

        [Fact]
        public void Language_GivesTheTextOfAKeyAndAMissingKeyItself()
        {
            // A key with a known Chinese text (经度, longitude) returns that text.
            Assert.Equal("经度", Language.Get("LANGKEY_JingDu_00226"));
            Assert.Equal("LANGKEY_Missing_99999", Language.Get("LANGKEY_Missing_99999"));
        }

        [Fact]
        public void ExifManagerExtension_ReportsWhatExiftoolSaysOfTheFile()
        {
            var path = WriteTempFile("exif-probe.txt", Encoding.ASCII.GetBytes("hello"));

            // The second argument is the folder holding the file.
            var report = ExifManagerExtension.ShowExifToolGetInfos(new FileX { FullPath = path }, Path.GetDirectoryName(path));

            // These checks rely on exiftool listing the file name and a "File Size" line.
            Assert.Contains("exif-probe.txt", report);
            Assert.Contains("File Size", report);
        }

        [Fact]
        public void ExifManagerExtension_MissingFileGivesEmpty()
        {
            // A missing file gives empty text even when no folder is passed.
            Assert.Equal(string.Empty, ExifManagerExtension.ShowExifToolGetInfos(new FileX { FullPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) }, null));
        }
    }

    internal static class ByteArrayExtension
    {
        /// <summary>
        /// Joins two arrays into a new one, first then second; lengths 3 and 2 give a 5-byte result
        /// with the second array starting at index 3.
        /// </summary>
        public static byte[] Concat(this byte[] first, byte[] second)
        {
            var result = new byte[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }
    }
}

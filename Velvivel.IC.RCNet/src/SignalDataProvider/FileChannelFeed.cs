/*
 * Serves the lines of a text data file one at a time and wraps back to the first line after the
 * last. If the constructor gets a positive maxLines, it reads up to that many lines into memory,
 * and NextLine cycles through that array. Otherwise the array stays null, and each NextLine call
 * opens the file again and skips forward to the current line index. Either way, the file must have
 * a non-empty first line, or the constructor throws. Reset rewinds both modes to the first line.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using Agilent.RapidControl.Types;
    using static Helper.TraceBase;

    [SuppressMessage(
        "StyleCop.CSharp.DocumentationRules",
        "SA1600:ElementsMustBeDocumented",
        Justification = "It is internal only. No documentation needed.")]
    internal class FileChannelFeed : ITextLineFeed
    {
        /// <summary>
        /// Index of the line the next NextLine call returns. Buffered and unbuffered reading share
        /// it.
        /// </summary>
        private long nextLine;

        private string fileName;

        /// <summary>
        /// Stays null when no lines were buffered, and that switches NextLine to rereading the
        /// file.
        /// </summary>
        private string[] buffer;

        /// <summary>
        /// A negative maxLines makes the List constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public FileChannelFeed(string fileName, int maxLines = 0)
        {
            this.fileName = fileName;
            using (var sr = new StreamReader(this.fileName))
            {
                var lineBuffer = new List<string>(maxLines);

                var topLine = sr.ReadLine();
                // Checked in both modes, so a missing or empty first line fails at construction
                // rather than on the first read.
                if (string.IsNullOrEmpty(topLine))
                {
                    throw new RCFatalException($"the data file {this.fileName} doesnt contain any line of data");
                }

                if (maxLines > 0)
                {
                    lineBuffer.Add(topLine);
                    while (!sr.EndOfStream)
                    {
                        lineBuffer.Add(sr.ReadLine());
                        if (lineBuffer.Count == maxLines)
                        {
                            break;
                        }
                    }
                }

                if (lineBuffer.Count > 0)
                {
                    this.buffer = lineBuffer.ToArray();
                }
            }
        }

        /// <summary>
        /// The file sits next to the executing assembly. For example, AuxTrace number 2 gives the
        /// name "_AuxTrace2.txt", because the enum is formatted by its name.
        /// </summary>
        public static string GetChannelPathName(TraceDataType trace, int traceNumber)
        {
            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(fileInfo.Directory.FullName, CreateDataFileName(trace, traceNumber));
        }

        public string NextLine()
        {
            if (this.buffer == null)
            {
                return this.ReadUnbufferedNextLine();
            }

            // Wraps to the start once the index passes the last buffered line.
            if (this.nextLine >= this.buffer.Length)
            {
                this.nextLine = 0;
            }

            return this.buffer[this.nextLine++];
        }

        public void Reset()
        {
            this.nextLine = 0L;
        }

        private static string CreateDataFileName(TraceDataType trace, int traceNumber)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}.{3}", FeedProvider.TraceFilePrefix, trace, traceNumber, FeedProvider.TraceFileExtension);
        }

        /// <summary>
        /// Each pass reads from the top until the line at index nextLine. For example, with
        /// nextLine 3 on a three-line file, the fourth ReadLine returns null, so the index wraps to
        /// 0 and the next pass returns the first line.
        /// </summary>
        private string ReadUnbufferedNextLine()
        {
            while (true)
            {
                using (var sr = new StreamReader(this.fileName))
                {
                    string result = null;

                    var lineCount = 0;
                    do
                    {
                        result = sr.ReadLine();
                        if (lineCount == this.nextLine)
                        {
                            break;
                        }

                        lineCount++;
                    }
                    while (result != null);

                    // An empty line counts like the end of the file, so reading wraps at the first
                    // empty line.
                    if (!string.IsNullOrEmpty(result))
                    {
                        this.nextLine++;
                        return result;
                    }

                    // If even the first line is empty, wrapping would loop forever, so it throws
                    // instead.
                    if (this.nextLine == 0)
                    {
                        throw new RCFatalException($"the data file {this.fileName} doesnt containe any line of data");
                    }

                    this.nextLine = 0;
                }
            }
        }
    }
}

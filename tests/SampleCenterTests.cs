/*
 * Drives PfcAccessor against ScriptedStream, a scripted device whose reads come from one fixed
 * ASCII answer and whose writes are recorded one entry per Write call. Each test builds the answer
 * from ACK/NACK bytes and STX…ETX frames, runs one Request or Command, then checks the frames
 * written and the reply or connection events. The answer is read strictly in order, so the
 * accessor reads past the frame for field 152 before it reaches the reply to 151.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IC.SampleCenter;
using IC.SampleCenter.SparkClasses;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// Sample center (IC.SampleCenter): a PFC goes out as a frame, the reply is read back through the comm
    /// states, a NACK makes the PFC go out again, and silence ends in a not-responding report.
    /// </summary>
    public class SampleCenterTests
    {
        private const char Stx = '\x02';
        private const char Etx = '\x03';
        private const char Ack = '\x06';
        private const char Nack = '\x15';

        [Fact]
        public void RequestSendsFrameAndReadsTheMatchingReply()
        {
            // ACK, a reply to another query (PFC 152), then the reply to query 151: 21 (degrees)
            var stream = new ScriptedStream(Ack + Frame("01010152000003") + Frame("01010151000021"));
            var accessor = new PfcAccessor(stream);

            Pfc reply = accessor.Request(PfcFactory.ActualCoolingTemperature);

            // Exactly one frame is written: the ACK ends the send, so the accessor does not send
            // again.
            Assert.Equal(new[] { Frame("01011001000151") }, stream.Frames);
            Assert.Equal(151, reply.PfcField);
            Assert.Equal(21, reply.PfcData);
        }

        [Fact]
        public void CommandIsSentAgainAfterNack()
        {
            // Nack + Ack alone would add two chars as numbers, so ToString makes this string
            // concatenation; the script is NACK, which forces a resend, then ACK, which ends it.
            var stream = new ScriptedStream(Nack.ToString() + Ack);
            var accessor = new PfcAccessor(stream);

            accessor.Command(PfcFactory.SetCoolingSetpoint(8));

            Assert.Equal(new[] { Frame("01010151000008"), Frame("01010151000008") }, stream.Frames);
        }

        [Fact]
        public void SilentDeviceIsReportedAsNotResponding()
        {
            // With an empty answer the MemoryStream is already at its end, so every Read returns 0
            // and no attempt gets a reply.
            var stream = new ScriptedStream(string.Empty);
            var accessor = new PfcAccessor(stream);
            var reasons = new List<Reason>();
            accessor.ConnectionChanged += e => reasons.Add(e.Reason);

            Pfc reply = accessor.Request(PfcFactory.ActualStatus);

            Assert.Equal(0, reply.ID);
            Assert.Equal(Reason.DeviceNotResponding, Assert.Single(reasons));
            // The first send plus MaxRetries resends, each written as its own frame.
            Assert.Equal(PfcAccessor.MaxRetries + 1, stream.Frames.Count);
        }

        private static string Frame(string pfc)
        {
            return Stx + pfc + Etx;
        }

        /// <summary>
        /// Plays the device: reads come from the scripted answer, writes are kept as frames.
        /// </summary>
        private sealed class ScriptedStream : Stream
        {
            private readonly MemoryStream answer;

            public ScriptedStream(string answer)
            {
                // ASCII gives one byte per character, so the control characters reach the reader
                // unchanged.
                this.answer = new MemoryStream(Encoding.ASCII.GetBytes(answer));
            }

            public List<string> Frames { get; } = new List<string>();

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count) => answer.Read(buffer, offset, count);

            /// <summary>
            /// Each Write call becomes one entry, so the Frames assertions hold only if the
            /// accessor writes each frame in a single call.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) => Frames.Add(Encoding.ASCII.GetString(buffer, offset, count));

            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}

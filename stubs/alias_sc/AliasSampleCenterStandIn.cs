// Stands in for an Alias 889 sample center plugged into this machine, for programs and tests: starts
// the alias_sc program (a pseudo-terminal with the sampler behind it, see alias_sc.c) and lets Mono's
// SerialPort open that port (see pty_signal.c). Put Port in VELVIVEL_SC_PORT for IC.SampleCenter's SampleCenter.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace StandIns
{
    public sealed class AliasSampleCenterStandIn : IDisposable
    {
        /// <summary>Where the assembly was built to (not a shadow copy), beside alias_sc.</summary>
        private static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(AliasSampleCenterStandIn).Assembly.CodeBase).LocalPath);

        private readonly Process process;

        private AliasSampleCenterStandIn(Process process, string port)
        {
            this.process = process;
            Port = port;
        }

        /// <summary>The path of the sample center's serial port.</summary>
        public string Port { get; }

        /// <param name="configuration">The configuration code the sampler reports: 20 is a sampler with cooling.</param>
        public static AliasSampleCenterStandIn Start(int configuration = 20)
        {
            UsePtySignals();
            var info = new ProcessStartInfo(Path.Combine(Folder, "alias_sc"), "-c " + configuration)
            {
                UseShellExecute = false,
                RedirectStandardInput = true, // the program ends when this pipe closes
                RedirectStandardOutput = true,
            };
            var process = Process.Start(info);
            string port = process.StandardOutput.ReadLine();
            if (string.IsNullOrEmpty(port))
            {
                process.WaitForExit(1000);
                throw new IOException("alias_sc did not start");
            }

            return new AliasSampleCenterStandIn(process, port);
        }

        public void Dispose()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(2000))
            {
                process.Kill();
            }

            process.Dispose();
        }

        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        private static bool mapped;

        /// <summary>
        /// On Mono, SerialPort's set_signal is taken from pty_signal.c (where this Mono's own fails on
        /// a pseudo-terminal); Start does it, a program that uses an alias_sc started elsewhere calls
        /// it before opening the port.
        /// </summary>
        public static void UsePtySignals()
        {
            if (mapped || Type.GetType("Mono.Runtime") == null)
            {
                return;
            }

            // Mono takes the first mapping of the library for its other functions, so the whole
            // library's mapping goes in front of the one function's (each insert goes first).
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", Path.Combine(Folder, "libpty_signal.so"), "set_signal");
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", null, "libMonoPosixHelper.so", null);
            mapped = true;
        }
    }
}

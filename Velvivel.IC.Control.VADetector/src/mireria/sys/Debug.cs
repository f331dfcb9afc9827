using System;
using System.Diagnostics;

namespace Velvivel.IC.Control.VADetector.mireria.sys
{
    /// <summary> Debug-Klasse. </summary>

    public sealed class Debug
    {
        /// <summary> Touching Events analysieren </summary>
        public const int TOUCH = 1;  // ==> Touches analysieren
        /// <summary> Dialog-Fenster </summary>
        public const int DIALOG = 2;
        /// <summary> Report </summary>
        public const int REPORT = 4;  // ==> Reports bearbeiten
        /// <summary> Service- Factory Mode debuggen </summary>
        public const int SERVICE_FACTORY = 8;
        ///<summary> Debugging </summary>
        public const int VIEWBOUNDS = 16;
        /// <summary> Applikation beenden </summary>
        public const int QUIT = 32; // ==> Applikation beenden
        ///<summary> USB- Debug Mode </summary>
        public const int USB_DEBUG = 64; // verbose USB Debug Aufrufe
        public const int FREE80 = 128;
        ///<summary> Output auf Console </summary>
        public const int USESTDOUT = 256; // ==> Output auf Console
        ///<summary> Audit- Einträge auf Debug anzeigen </summary>
        public const int AUDIT_EMB = 512;	// Audit- Einträge auf Debug anzeigen
        ///<summary> Robot </summary>
        public const int ROBOT = 1024; 	// Robot anstoßen
        public const int IC_TEST = 4096;	// IConsole link for test
        public const int FIT = 8192;    // ==> 13 / FIT-Methode
        public const int LOG_FRAME = 16384;    // LogFrame zur Kontrolle der Clipping-Problematik anzeigen lassen
        public const int SERVER = 32768;
        public const int EXTENSION = 65536; // Extension
        public const int HEAP = 131072;   // Heap-Ausgaben
        public const int OHNE_UHR = 262144;
        public const int FREE_80000 = 524288;
        public const int MEASVALUE_SIMI = 1048576;    // Messwerte werden im IDS Debug- Modus simuliert
        public const int BALANCE = 2097152;  // Passivkalibrierungsnormal der Waage	nicht über die UI konfigurierbar
        public const int NO_BEEP = 4194304;  // Beeper unterdrücken
        public const int SEND = 8388608;     //Ausgabe der gesendeten Messwerte bei der Passivkalibrierung
        public const int TEMPL_CHEAT = 16777216;  // Workaround im Report für Templates die auf einem Multifield arbeiten wollen
        public const int MSTYLED_TEXT = 33554432;
        public const int REPORT_CONVERTER = 67108864;
        public const int UNUSED = 134217728;
        public const int DIAG_SERVICE = 268435456;
        public const int REPORT_SIMULATION = 536870912;
        public const int ISENS = 1073741824;
        /// <summary>
        /// Written as -2147483647 - 1 because the literal 0x80000000 does not fit an int. This
        /// value is bit 31, the sign bit.
        /// </summary>
        public const int CLIP_STD_OUT = -2147483647 - 1;	// 0x80000000;  // Ausgabe in loggingclip-String nach StdOut

        /// <summary> Parameter Flow-Ereignisse </summary>
        public const int MC_CYLINDER_VOL = 0;
        /// <summary>
        /// Flags with value 0 can never be active: Enable(0) changes nothing and Test(0) is always
        /// false, so code guarded by them stays off.
        /// </summary>
        public const int SAMPLEPROC = 0;
        public const int SHOWRAM = 0;			// Anzeigen der verwendeten freien Ramm
        /// <summary>
        /// Bit 11. Each flag needs a bit of its own, otherwise Test cannot tell two flags apart.
        /// </summary>
        public const int VIEW = 2048;    // BildschirmAusgaben der Einträge in bsxt  bsxd, nicht für Endbenutzer

        public const int BLUETOOTH = 0;               // Ausgaben im Bluetooth bereich, nicht für Endbenutzer
        public const int IWES = 0;               // Ausgaben im IWES- Bereich, nicht für Endbenutzer


        /* Ende DebugFlags */
        public const int TABVIEW = 0;                   // Tabview- Logging aktivieren
        public const int DET_POST_SCREEN = 0;			// Cleaning- Unit Detection post screen

        /// <summary> Internes Status-Flag</summary>
        private static int mDebug;

        /// <summary> internes Status-Flag, bitweise gebildeter Wert
        /// </summary>
        public static int Status
        {
            // Shared static state for the whole process. Setting Status replaces every flag at
            // once.
            get
            {
                return mDebug;
            }

            set
            {
                mDebug = value;
            }
        }

        /// <summary> Setzt die Debuggingzeit auf den Millisekundenwert des ersten
        /// Debugaufrufes.
        /// </summary>
        public static void InitDbgTime()
        {
        }

        /// <summary> Setzt Debug bitweise.
        /// 
        /// </summary>
        /// <param name="select">bitweise gebildeter Wert
        /// </param>
        public static void Enable(int select)
        {
            // Sets the given bits and leaves the others as they are. For example, Enable(TOUCH |
            // REPORT) on a cleared status gives 5.
            mDebug |= select;
        }

        /// <summary> Löscht ein Debug-Bit.
        /// 
        /// </summary>
        /// <param name="select">bitweise gebildeter Wert
        /// </param>
        public static void Disable(int select)
        {
            // Clears only the given bits.
            mDebug &= ~select;
        }

        /// <summary> Test, ob ein Bit gesetzt ist.
        /// 
        /// </summary>
        /// <param name="select">bitweise gebildeter Wert
        /// </param>
        public static bool Test(int select)
        {
            // True if any of the given bits is set, not all of them. Test(TOUCH | DIALOG) is true
            // when only TOUCH is on.
            return (mDebug & select) != 0;
        }

        /// <summary>
        /// Über diese Methode erfolgt die Debug-Ausgabe.
        /// 
        /// </summary>
        public static void Println(String s)
        {
            // Always writes to standard output, whether or not USESTDOUT or any other flag is set.
            Console.Out.WriteLine(s);
        }

        /// <summary> 
        /// Über diese Methode erfolgt die Serielle Debug-Ausgabe.
        /// </summary>
        public static void PrintlnUart(String s)
        {
            // Also goes to standard output. Only the "uart " prefix tells it apart.
            Console.Out.WriteLine("uart " + s);
        }

        /// <summary> Gibt den Text der Exception aus.
        /// </summary>
        public static void PrintStackTrace(Exception e)
        {
            // Stack traces go to standard error, not to standard output like Println.
            mireria.device.mdevices.SupportClass.WriteStackTrace(e, Console.Error);
        }
    }
}

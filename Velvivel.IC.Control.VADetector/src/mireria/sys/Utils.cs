using System;

namespace Velvivel.IC.Control.VADetector.mireria.sys
{
	/// <summary> Utility-Klasse.
	/// </summary>
	public sealed class Utils
	{
		//---------------------------------------------------------
		//*** Assertion Methoden ***

		/// <summary> Kontrollierte Programmbeendung in Abhängigkeit von der Exception e.
        /// Die Methode besteht nach der Bereinigung aus Legacy- Blödsinn
		/// 
		/// </summary>
		/// <param name="e">Die Exception, die angehalten wurde
		/// </param>
		public static void AssertM(Exception e)
		{
		}

		/// <summary> Kontrollierte Programmbeendung mit Hinweis auf Ursache in reason.
		/// 
		/// </summary>
		/// <param name="reason">Der Grund, warum die Programmausführung beendet wird
		/// </param>
		public static void AssertM(String reason)
		{
		}

		/// <summary> Kontrollierte Programmbeendung mit Ausgabe einer Fehlermeldung,
		/// wenn expression == false ist.
		/// 
		/// </summary>
		/// <param name="expression">Ist false, wenn das Programm beendet werden soll.
		/// </param>
		public static void AssertM(bool expression)
		{
		}

		/// <summary> Kontrollierte Programmbeendung mit Ausgabe einer Fehlermeldung durch
		/// reason, wenn expression == false ist.
		/// 
		/// </summary>
		/// <param name="expression">Ist false, wenn das Programm beendet werden soll.
		/// </param>
		/// <param name="reason">Die Ausgabe bei Programmende.
		/// </param>
		public static void AssertM(bool expression, String reason)
		{
		}

		/// <summary> Programmbeendung mit Hinweis auf die zu ersetzende Methode.
		/// Markierung der überaltert bzw. ersetzten Methoden
		/// 
		/// </summary>
        /// <param name="name">Vollständiger Klassenname + Methodenname
		/// </param>
		public static void Deprecated(String name)
		{
            // Every AssertM overload has an empty body, so this only builds the message and
            // execution continues.
            AssertM("Die Methode " + name + " darf nicht mehr verwendet werden");
		}
        
		/// <summary> Programmbeendung mit Hinweis auf die zu ersetzende Methode.
		/// oder alternativ Markierung der überaltert bzw. ersetzten Methoden
		/// 
		/// </summary>
        /// <param name="alt">Vollständiger Klassenname + Methodenname
        /// </param>
        /// <param name="neu">Vollständiger Klassenname + Methodenname
		/// </param>
		public static void Deprecated(String alt, String neu)
		{
			// The message spans three lines, with the replacement method on the last one.
			AssertM("Die Methode " + alt + " darf nicht mehr verwendet werden.\nDie Behebung erfolgt mit: \n" + neu);
		}
		
		//---------------------------------------------------------
		//*** Weitere Utility-Methoden ***
		
		
        public static int Sleep(int millis)
        {
            try
            {
                // Interruption is swallowed. millis is returned even when the thread woke early,
                // so the return value is not the time actually slept.
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis)); 
            }
            catch(System.Threading.ThreadInterruptedException)
            { 
            }
            return millis;
        }


	}
}

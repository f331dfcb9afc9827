using Velvivel.IC.Control.VADetector.Utilities;
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Basisklasse für Mess- und Potentialmessbereiche. Der Vorgabebereich ist ungleich dem Potentialmessbereich.
    /// UtilVaRangeDeviceAbs definiert Mess- und Potentialmessbereiche über eine Messwiderstand und eine Messempfindlichkeit.
    /// </summary>
    public abstract class UtilVaRangeDeviceAbs : UtilVaRange
    {
        /// <summary>
        /// R_NOT_DEF Messwiderstand nicht gesetzt
        /// </summary>
        public enum RangefinderResistor {

	        R_200MA = 16,
	        R_20MA = 32,
	        R_2MA = 48,
	        R_200UA = 49,
	        R_20UA = 51,
	        R_2UA = 55,
	        R_200NA = 63,
	        R_NOT_DEF = -1
        }

        /// <summary>
        /// V_NOT_DEF Messempfindlichkeit nicht gesetzt
        /// </summary>
        public enum RangefinderSense {

	        V_1 = 1,
	        V_3 = 2,
	        V_10 = 5,
	        V_30 = 6,
	        V_100 = 9,
	        V_300 = 10,
	        V_1000 = 13,
	        V_3000 = 14,
	        V_NOT_DEF = -1
        }

        /// <summary>
        /// Der Messwiderstand wird über das enum gesetzt. Der enum definiert den Messwiderstand nach einem e-Kodierten Wert.
        /// Der Wert wird in der Hardware über zwei standard Biopolartransistoren dekodiert und sez den entsprechenden Messwiderstand.
        /// Der Wert kann nicht verändert werden, da er in der Hardware dekodiert wird. Der entsprechende Messwiderstand ist ein
        /// HV-Festwiderstand.
        /// </summary>
        protected RangefinderResistor measResistor;

       /// <summary>
       /// Die RangefinderSense Empfindlichkeit wird über das enum gesetzt. Der enum definiert die Meßspannung nach einem e-Kodierten Wert. Der Wert wird in
       /// der Hardware über sechs standard Biopolartransistoren dekodiert und steuert den Messbereich an.
       /// </summary>
        protected RangefinderSense measSense;

        /// <summary>
        /// Abstrakt Methode setCalcValues() übergibt die Steigungsparameter aus dem Abgleich.
        /// </summary>
        /// <param name="adjustValue">Referenz auf Abgleichwerte</param>
        public abstract void setCalcValues(VaAdjustValueIF adjustValue);

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="measResistor">measResistor enthält Wert des Messwiderstands</param>
        /// <param name="measSense">measSense enthäölt die Messempfindlichkeit an den Elektroden.</param>
        /// <param name="parUp">parUp wird in der Basisklasse verwendet. Gedacht als globaler (unter allen Messbereichen einheitlicher) Parameter um die Abstiegsflanke / ZeitKonstante der Kapazititäten auf den
        ///	Leiterzügen(langsame Entladung der Kapazitäten im weiten Bereich) und den Messwiderständen (Ladung / Entladung der Kapazitäten an den Messwiderständen im geringeren Bereich) abzuwarten(bei
        ///	Bereichswechsel). Der Parameter ist global und darf nur auf Anraten der Enwicklung verändert werden.
        /// </param>
        /// <param name="parDown">parDown wird in der Basisklasse verwendet. Gedacht als globaler (unter allen Messbereichen einheitlicher) Parameter um die Anstiegsflanke / ZeitKonstante der Kapazititäten auf den Leiterzügen(langsame Entladung der Kapazitäten im
        ///	weiten Bereich) und den Messwiderständen (im geringeren Bereich) abzuwarten (bei Bereichswechsel). Der Parameter ist global und darf nur auf Anraten der Enwicklung verändert werden.
        /// </param>
        public UtilVaRangeDeviceAbs(RangefinderResistor measResistor, RangefinderSense measSense, RangefinderWait parUp, RangefinderWait parDown)
            : base(parUp, parDown)
        {
            // The raw enum codes go to the base fields first, so R_NOT_DEF and V_NOT_DEF arrive
            // there as -1.
            resistorPar = (int)measResistor;
            sensePar = (int)measSense;

            // The enum copies drive the slope lookups; a NOT_DEF value makes every getSlope call
            // throw.
            this.measResistor = measResistor;
            this.measSense = measSense;
        }

        /// <summary>
        /// Sets only the fields; parUp and parDown are ignored here, unlike the public constructor
        /// that passes them to the base.
        /// </summary>
        void RangeDeviceAbs(RangefinderResistor measResistor, RangefinderSense measSense, RangefinderWait parUp, RangefinderWait parDown)
        {
            resistorPar = (int)measResistor;
            sensePar = (int)measSense;

            this.measResistor = measResistor;
            this.measSense = measSense;
        }

        /// <summary>
        /// Konstruktor zur Verwendung als Zustandsmessbereich
        /// </summary>
        public UtilVaRangeDeviceAbs()
        {
            // A state range carries NOT_DEF for resistor and sense, so it must never be used for
            // slope lookup.
            RangeDeviceAbs(RangefinderResistor.R_NOT_DEF, RangefinderSense.V_NOT_DEF, RangefinderWait.W_2560us, RangefinderWait.W_2560us);
        }

        /// <summary>
        /// toString() liefert einen String mit dem Text: 'measResistor'_'measSense'.
        /// </summary>
        /// <returns>Beschreibung des Messbereichs.</returns>
        public string toString()
        {
            // Example: R_2MA with V_30 gives "R_2MA_V_30".
            return this.measResistor.ToString() + "_" + this.measSense.ToString();
        }

            /// <summary>
            /// Die Methode getSlopeA() liefert in Abhängigkeit vom gesetzten Messwiderstand measResistor und der Spannungsempfindlichkeit measSense die Steigung gisA aus dem Abgleich.
            /// Die Formel, mit der die Methode arbeitet, lautetgisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas
            /// </summary>
            /// <param name="adjustValue">Referenz auf Abgleichwerte</param>
            /// <returns>gisA als Steigung A (gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas).</returns>
        protected double getSlopeA(VaAdjustValueIF adjustValue)
        {
            // One A slope per resistor; the sense setting plays no part in gisA.
            switch (this.measResistor)
            {
                case RangefinderResistor.R_200MA:
                    return adjustValue.getSlopeA0();
                case RangefinderResistor.R_20MA:
                    return adjustValue.getSlopeA1();
                case RangefinderResistor.R_2MA:
                    return adjustValue.getSlopeA2();
                case RangefinderResistor.R_200UA:
                    return adjustValue.getSlopeA3();
                case RangefinderResistor.R_20UA:
                    return adjustValue.getSlopeA4();
                case RangefinderResistor.R_2UA:
                    return adjustValue.getSlopeA5();
                case RangefinderResistor.R_200NA:
                    return adjustValue.getSlopeA6();

                // Reached for R_NOT_DEF or any cast value outside the listed codes; the error is
                // logged before the throw.
                default:
                    Debug.GetInstance().LogError(1, "Messwiderstand ungültig: " + measResistor.ToString());
                    throw new IllegalArgumentException("Messwiderstand ungültig: " + measResistor.ToString());

            }
        }

        /// <summary>
        /// Die Methode getSlopeB() liefert in Abhängigkeit der gesetzten Messempfindlichkeit measSense die Steigung gisB aus dem Abgleich.
        /// Die Formel, mit der die Methode arbeitet, lautet gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas
        /// </summary>
        /// <param name="adjustValue">Referenz auf Abgleichwerte</param>
        /// <returns>gisB als Steigung B( gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas).</returns>
        protected double getSlopeB(VaAdjustValueIF adjustValue)
        {
            // B depends only on the decade: V_1 and V_3 share B1, V_10 and V_30 share B10, and so
            // on.
            switch (this.measSense)
            {
                case RangefinderSense.V_1:
                case RangefinderSense.V_3:
                    return adjustValue.getSlopeB1();

                case RangefinderSense.V_10:
                case RangefinderSense.V_30:
                    return adjustValue.getSlopeB10();

                case RangefinderSense.V_100:
                case RangefinderSense.V_300:
                    return adjustValue.getSlopeB100();

                case RangefinderSense.V_1000:
                case RangefinderSense.V_3000:
                    return adjustValue.getSlopeB1000();

                default:
                    Debug.GetInstance().LogError(1, "Messempfindlichkeit ungültig: " + measSense.ToString());
                    throw new IllegalArgumentException("Messempfindlichkeit ungültig: " + measSense.ToString());
            }
        }

        /// <summary>
        /// Die Methode getSlopeC() liefert in Abhängigkeit der gesetzten Messempfindlichkeit measSense die Steigung gisC aus dem Abgleich.
        /// Die Formel, mit der die Methode arbeitet, lautet gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas
        /// </summary>
        /// <param name="adjustValue">Referenz auf Abgleichwerte</param>
        /// <returns>gisC als Steigung C( gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas).</returns>
        protected double getSlopeC(VaAdjustValueIF adjustValue)
        {
            // C is split the other way, by the 1 or 3 step, across all decades: V_30 uses C3,
            // V_100 uses C1.
            switch (this.measSense)
            {
                case RangefinderSense.V_1:
                case RangefinderSense.V_10:
                case RangefinderSense.V_100:
                case RangefinderSense.V_1000:
                    return adjustValue.getSlopeC1();

                case RangefinderSense.V_3:
                case RangefinderSense.V_30:
                case RangefinderSense.V_300:
                case RangefinderSense.V_3000:
                    return adjustValue.getSlopeC3();

                default:
                    Debug.GetInstance().LogError(1, "Messempfindlichkeit ungültig: " + measSense.ToString());
                    throw new IllegalArgumentException("Messempfindlichkeit ungültig: " + measSense.ToString());
            }
        }

        /// <summary>
        /// Die Methode getOffsetC() liefert in Abhängigkeit der gesetzten Messempfindlichkeit measSense die Offset aus dem Abgleich.
        /// Die Formel, mit der die Methode arbeitet, lautet gisA +gisB*Vmeas +gisC*Imeas =Imeas *Rmeas
        /// </summary>
        /// <param name="adjustValue">Referenz auf Abgleichwerte</param>
        /// <returns>Offset C aus dem Abgleich.</returns>
        protected double getOffsetC(VaAdjustValueIF adjustValue)
        {
            // The offset follows the same 1 or 3 split as getSlopeC, so slope and offset always
            // come from the same group.
            switch (this.measSense)
            {
                case RangefinderSense.V_1:
                case RangefinderSense.V_10:
                case RangefinderSense.V_100:
                case RangefinderSense.V_1000:
                    return adjustValue.getOffsetC1();

                case RangefinderSense.V_3:
                case RangefinderSense.V_30:
                case RangefinderSense.V_300:
                case RangefinderSense.V_3000:
                    return adjustValue.getOffsetC3();

                default:
                    Debug.GetInstance().LogError(1, "Messempfindlichkeit ungültig: " + measSense.ToString());
                    throw new IllegalArgumentException("Messempfindlichkeit ungültig: " + measSense.ToString());
            }

        }

    }
}

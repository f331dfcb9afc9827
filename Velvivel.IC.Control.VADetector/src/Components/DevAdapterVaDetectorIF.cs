/*
 * Detector adapter contract. Mode parameters are fetched by Type and sent back with sendParameter.
 * Start, stop, and the cell and LED switches drive the device. Temperature settings appear both as
 * setTempKr/Tn/Tv methods and as the TempKr, TempTn and TempTv properties. The get...Event methods
 * take no arguments and return nothing.
 */
using System;
using System.Messaging;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface DevAdapterVaDetectorIF : DevAdapterIF {
		bool doAdjust(int date);

		VaDetectorParamIF getModeParameter(Type type);

		void sendParameter(VaDetectorParamIF parameter);

		void start();

		void stop();

		void switchCellOn();

		void switchCellOff();

		void paramLedOn();

		void paramLedFlashing();

		void setTargetTemperature(double temperature);

		bool isTempControllerOn();

		void setTempController(OnOff state);

		void setTempActuator(OnOff state);

		void setTempKr(double kr);

		void setTempTn(double tn);

		void setTempTv(double tv);

		double getMeasInterval();

		double TempKr {
			get;
			set;
		}

		double TempTn {
			get;
			set;
		}

		double TempTv {
			get;
			set;
		}

		bool isPotentiostatActive {
			get;
			set;
		}

		bool isCellOn {
			get;
			set;
		}

		void getCellEvent();

		void getPotentiostatEvent();

		void getHeaterStateEvent();

		void getHeaterToleranceEvent();

		void getErrorEvent();

		void getPotentialEvent();

		void getCurrentEvent();

		void getChargeEvent();

		void getTempEvent();

		void getTestPotentialEvent();

		/// <summary>
		/// Because this is redeclared with new, this member and DevAdapterIF.getDeviceId are
		/// separate interface members. One public method in an implementing class satisfies both,
		/// unless either one is implemented explicitly.
		/// </summary>
		new string getDeviceId();

		new int getIndex();

		void subscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType, bool useAWTThread);

		void unsubscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType);

		void subscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ, int localMsgID, object owner);

		void unsubscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ);

		int getSubDevIndex();

		string getDevName();
	}
}

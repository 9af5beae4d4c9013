/*
 * Maps each device-communication error code to the localized text shown to the user, read from the
 * StrLocal resources. The static constructor runs this mapping once for every defined enum value
 * before the class is first used. A code without a case therefore surfaces at once, instead of
 * only when that error first occurs. Many failure codes share one generic message. Setup-mode
 * conflicts, flag-clearing problems and secure-communication conditions each get their own text.
 */
using System;

namespace Melvitia.Exceptions.DevComm {
	public static class DevCommErrorHelper {
		/// <summary>
		/// Acts as a completeness check and discards the results. If any enum member reaches the
		/// default branch, the NotImplementedException escapes the static constructor. The runtime
		/// then reports a TypeInitializationException on every later use of this class, including
		/// calls for valid codes.
		/// </summary>
		static DevCommErrorHelper() {
			foreach (DevCommErrorEnum item in Enum.GetValues(typeof(DevCommErrorEnum)))
				GetUserMsg(item);
		}

		/// <summary>
		/// Resolves the text through a switch on the code, with no caching, so each call reads the
		/// resource property again.
		/// </summary>
		public static string GetUserMsg(DevCommErrorEnum error) {
			switch (error) {
				case DevCommErrorEnum.NotAvailable:
					return Resources.StrLocal.FixNotAvailable;

				case DevCommErrorEnum.CannotOpenCommIntf:
					return Resources.StrLocal.FixExcCSDev_CannotOpenCommIntf;

				// These failures give no specific guidance to the user. They cover connecting,
				// setup-mode handling, memory access, identifiers and reading settings, and all
				// collapse to one generic communication-failed text.
				case DevCommErrorEnum.Unspecified:
				case DevCommErrorEnum.InitErrConnectingRootDevFailed:
				case DevCommErrorEnum.InitErrConnectingRootDevAccessFailed:
				case DevCommErrorEnum.InitErrConnectingRootDevCommUnclear:
				case DevCommErrorEnum.FailEnterSetupMode:
				case DevCommErrorEnum.FailEnterKeepingSetupMode:
				case DevCommErrorEnum.FailKeepingRestartPCSetup:
				case DevCommErrorEnum.FailRestartPCSetup:
				case DevCommErrorEnum.FailExitSetupMode:
				case DevCommErrorEnum.FailSetPauseTime:
				case DevCommErrorEnum.FailSetIOMapOutSts:
				case DevCommErrorEnum.FailReadFWID:
				case DevCommErrorEnum.FailGetBaseAddr:
				case DevCommErrorEnum.FailSetMemPointer:
				case DevCommErrorEnum.FailSetNewPIN:
				case DevCommErrorEnum.FailWriteAssignAID:
				case DevCommErrorEnum.FailAIDChangeAccessFailedInSetupMode:
				case DevCommErrorEnum.SOEFailGetNumberOfRecords:
				case DevCommErrorEnum.RTFailGetDevSettings:
					return Resources.StrLocal.FixExcCSDev_DevCommFailed;

				// The resource text is returned exactly as stored, because no formatting or
				// argument substitution happens here.
				case DevCommErrorEnum.ErrorResponseFromDevice:
					return Resources.StrLocal.FmtExcCSDev_DeviceRespondedError;

				case DevCommErrorEnum.DetectedDifferentDeviceThenExpected:
					return Resources.StrLocal.FixExcCSDev_DetectedDifferentDeviceThenExpected;

				case DevCommErrorEnum.KeyboardSetupActiveDetected:
					return Resources.StrLocal.FixExcCSDev_KeyboardSetupActiveDetected;

				case DevCommErrorEnum.PCSetupActiveDetected:
					return Resources.StrLocal.FixExcCSDev_PCSetupActiveDetected;

				case DevCommErrorEnum.WebSetupActiveDetected:
					return Resources.StrLocal.FixExcCSDev_WebSetupActiveDetected;

				case DevCommErrorEnum.CloudSetupActiveDetected:
					return Resources.StrLocal.FixExcCSDev_CloudSetupActiveDetected;

				case DevCommErrorEnum.ModbusSetupActiveDetected:
					return Resources.StrLocal.FixExcCSDev_ModbusSetupActiveDetected;

				case DevCommErrorEnum.RecordReadActiveDetected:
					return Resources.StrLocal.FixExcCSDev_RecordReadActiveDetected;

				case DevCommErrorEnum.NConfChangedDuringKeepingMode:
					return Resources.StrLocal.FixExcCSDev_NConfChangedDuringKeepingMode;

				case DevCommErrorEnum.UnableToClearFlagRecordReadActive:
					return Resources.StrLocal.FixExcCSDev_UnableToDisableFlagRecordReadActive;

				case DevCommErrorEnum.UnableToClearFlagPCSetupActive:
					return Resources.StrLocal.FixExcCSDev_UnableToDisableFlagPCSetupActive;

				case DevCommErrorEnum.SOEMemFullBrokenWithoutDownload:
					return Resources.StrLocal.FixExcCSDev_DeviceSignalsFullMemButNotFullMemDownloaded;

				case DevCommErrorEnum.AfterWriteToRtcVerifFailed:
					return Resources.StrLocal.FixExcCSDev_AfterWriteToRtcVerifFailed;

				// Shares the generic communication-failed text with the grouped cases above,
				// although it is listed separately.
				case DevCommErrorEnum.StalledPackageDataMismatch:
					return Resources.StrLocal.FixExcCSDev_DevCommFailed;

				case DevCommErrorEnum.CommServiceDevCommExc_FailedToResetDevice:
					return Resources.StrLocal.FixExcCSDev_CommServiceDevCommExc_FailedToResetDevice;

				case DevCommErrorEnum.CommServiceDevCommExc_CommOkButUnknownDeviceDetected:
					return Resources.StrLocal.FixExcCSDev_CommServiceDevCommExc_CommOkButUnknownDeviceDetected;

				case DevCommErrorEnum.CommServiceDevCommExc_SecureCommBadUsernameOrPassword:
					return Resources.StrLocal.FixExcCSDev_CommServiceDevCommExc_SecureCommBadUsernameOrPassword;

				case DevCommErrorEnum.CommServiceDevCommExc_SecureCommCredentialsNotEntered:
					return Resources.StrLocal.FixExcCSDev_CommServiceDevCommExc_SecureCommCredentialsNotEntered;

				case DevCommErrorEnum.CommServiceDevCommExc_SecureCommNotRequestedByDevice:
					return Resources.StrLocal.FixExcCSDev_CommServiceDevCommExc_SecureCommNotRequestedByDevice;

				// Reached by any enum member without a case and by any undefined numeric value.
				// For example, a value cast from 999 yields "GetUserMsg not implemented for
				// DevCommErrorEnum.999", because an unnamed enum value formats as its number.
				default:
					throw new NotImplementedException(string.Format("{0} not implemented for {1}.{2}", "GetUserMsg", "DevCommErrorEnum", error));
			}
		}
	}
}

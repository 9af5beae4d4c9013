/*
 * Lists the kinds of failure that device communication can report. The interface lets an exception
 * expose its kind together with the raw error byte sent by the device and that device's type. The
 * byte converts implicitly to the int that DevErrorResponseCodes.ToString takes, so these two
 * properties are enough to build a readable message.
 */
using Melvitia.Types;

namespace Melvitia.Exceptions.DevComm
{
    public enum DevCommErrorEnum
    {
        /// <summary>
        /// Zero is the enum's default, so an unset field reads as NotAvailable. Later members are
        /// numbered in sequence from 1, so inserting one in the middle changes the numeric value of
        /// every member after it.
        /// </summary>
        NotAvailable = 0,
        Unspecified,
        CannotOpenCommIntf,
        InitErrConnectingRootDevFailed,
        InitErrConnectingRootDevAccessFailed,
        InitErrConnectingRootDevCommUnclear,
        FailEnterSetupMode,
        FailEnterKeepingSetupMode,
        FailKeepingRestartPCSetup,
        FailRestartPCSetup,
        FailExitSetupMode,
        FailSetPauseTime,
        FailSetIOMapOutSts,
        FailReadFWID,
        FailGetBaseAddr,
        FailSetMemPointer,
        FailSetNewPIN,
        FailWriteAssignAID,
        FailAIDChangeAccessFailedInSetupMode,
        SOEFailGetNumberOfRecords,
        RTFailGetDevSettings,
        ErrorResponseFromDevice,
        DetectedDifferentDeviceThenExpected,
        KeyboardSetupActiveDetected,
        PCSetupActiveDetected,
        WebSetupActiveDetected,
        CloudSetupActiveDetected,
        ModbusSetupActiveDetected,
        RecordReadActiveDetected,
        NConfChangedDuringKeepingMode,
        UnableToClearFlagRecordReadActive,
        UnableToClearFlagPCSetupActive,
        SOEMemFullBrokenWithoutDownload,
        AfterWriteToRtcVerifFailed,
        StalledPackageDataMismatch,
        CommServiceDevCommExc_FailedToResetDevice,
        CommServiceDevCommExc_CommOkButUnknownDeviceDetected,
        CommServiceDevCommExc_SecureCommBadUsernameOrPassword,
        CommServiceDevCommExc_SecureCommCredentialsNotEntered,
        CommServiceDevCommExc_SecureCommNotRequestedByDevice
    }

    public interface IDevCommException
    {
        DevCommErrorEnum Error { get; }
        /// <summary>
        /// Being a byte, it can hold only 0–255. It is read together with
        /// DevTypeForDevErrorResponse, because the same number can map to different texts for
        /// different device types.
        /// </summary>
        byte DeviceErrorResponseCode { get; }
        DevType DevTypeForDevErrorResponse { get; }
    }
}

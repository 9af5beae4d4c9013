/*
 * Holds fixed text for exception messages and debug output: argument-check messages, field labels,
 * separators, fault type names and two templates. Constants prefixed Fix are plain literals, while
 * the Fmt ones contain a {0} placeholder and need an argument before use.
 */
namespace Melvitia.Exceptions.Constants
{
    /// <summary>
    /// Because these are public const fields, their values are copied into each calling assembly at
    /// compile time, so changing one reaches that assembly only after it is rebuilt.
    /// </summary>
    public static class StrConst
    {
        public const string FixExceptionNull = "Parameter exception must not be null.";
        public const string FixExceptionDeviceRespondedError = "When parameter error==ErrorResponseFromDevice call CreateErrorResponse instead of Create.";
        public const string FixExceptionRelatedIndex = "index";
        public const string FixExceptionRelatedNull = "No related exception exists.";
        /// <summary>
        /// The trailing space is part of the value, so concatenating a label, this separator and a
        /// value needs no extra spacing.
        /// </summary>
        public const string FixColonSpace = ": ";
        public const string FixCommServiceFaultDetail = "CommServiceFaultDetail";
        public const string FixDashSpace = "- ";
        public const string FixDebugAppendDevCommExcError = "DevCommException.Error";
        public const string FixDebugAppendDevCommExcErrorCode = "DevCommException.DeviceErrorResponseCode";
        public const string FixDebugAppendHelpLink = "HelpLink";
        public const string FixDebugAppendMessage = "Message";
        public const string FixDebugAppendOpExcError = "OperationException.Error";
        public const string FixDebugAppendSource = "Source";
        public const string FixDebugAppendStackTrace = "StackTrace";
        public const string FixDebugAppendTitlePrefixDETAIL = "DETAIL";
        /// <summary>
        /// The leading space belongs to the value, unlike the DETAIL prefix, and stays when
        /// concatenated.
        /// </summary>
        public const string FixDebugAppendTitlePrefixTOP = " TOP";
        public const string FixDebugAppendType = "Type";
        public const string FixDebugExceptionDetail = "FaultException<System.ServiceModel.ExceptionDetail>";
        public const string FixDebugCommunicationException = "FaultException<System.ServiceModel.CommunicationException>";
        public const string FixDebugLine = "############################################################";
        public const string FixDebugTopMostException = "Top most exception";
        public const string FixException = "Exception";
        public const string FixExceptionDetail = "ExceptionDetail";
        public const string FixExceptionDevCommErrSenseRefs = "DEVCOMMERR_SENSE_BINDS is not complete!";
        public const string FixExceptionOpErrSenseRefs = "OPERR_SENSE_BINDS is not complete!";
        public const string FixExceptionSenseMsgs = "SENSE_MSGS is not complete!";
        public const string FixFaultException = "FaultException";
        /// <summary>
        /// Both Fmt templates take one argument through string.Format; for example, formatting
        /// FmtDebugAppendInnerExcLevel with 2 yields "Inner exception level (2)".
        /// </summary>
        public const string FmtDebugAppendDevCommExcPosition = "DevCommExc Related exception position ({0})";
        public const string FmtDebugAppendInnerExcLevel = "Inner exception level ({0})";
    }
}

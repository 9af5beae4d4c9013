/*
 * Checks ExcExplorer against exceptions used directly and against the same exceptions turned into
 * faults by ExcHelper.ExceptionToFault, expecting the same kind, user texts and error values
 * either way. Two shared builders make a WCF fault wrapping an ExceptionDetail, and a
 * DevCommException with one inner timeout and one related device response. Expected texts are
 * built with Lines, so they follow the platform's line ending. The tests also cover null input,
 * device response texts per device type, the layout, indentation and numbering of the full debug
 * report, and the fallback error values.
 */
using System;
using System.ServiceModel;
using Melvitia.Exceptions;
using Melvitia.Exceptions.Common;
using Melvitia.Exceptions.DevComm;
using Melvitia.Exceptions.Operation;
using Melvitia.Types;
using Xunit;

namespace Melvitia.Exceptions.Tests
{
    public class ExcExplorerTests
    {
        /// <summary>
        /// Expected from all three text properties when the explorer is given null.
        /// </summary>
        private const string CannotGetInfo = "Cannot get exception information because it is null.";
        /// <summary>
        /// First user-message line for a DevCommException made by Create with only a message, whose
        /// error stays Unspecified.
        /// </summary>
        private const string DevCommFailed = "Failed to communicate with device.";
        /// <summary>
        /// Expected texts use the platform line break, the same one StringBuilder.AppendLine
        /// writes, so the comparisons hold on any platform.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        /// <summary>
        /// Joins without a trailing break; a text that must end with a line break gets an empty
        /// last element, so Lines("a", "") gives "a" followed by NL.
        /// </summary>
        private static string Lines(params string[] lines) => string.Join(NL, lines);

        /// <summary>
        /// The ExceptionDetail keeps the outer message and its inner one; the reason string becomes
        /// the prefix of the user message, as in "Unhandled in service: outer".
        /// </summary>
        private static FaultException<ExceptionDetail> UnhandledFault() =>
            new FaultException<ExceptionDetail>(new ExceptionDetail(new InvalidOperationException("outer", new Exception("inner"))), "Unhandled in service");

        /// <summary>
        /// Builds the chain used by several tests: a top exception with an error value, an inner
        /// TimeoutException, and a related device error response for code 132.
        /// </summary>
        private static DevCommException DevCommWithRelatedAndInner()
        {
            DevCommException exc = DevCommException.Create("Read failed", new TimeoutException("No answer"), DevCommErrorEnum.CannotOpenCommIntf);
            // Related exceptions are kept apart from the inner chain; the tests expect them listed
            // and reported indented under their parent, before the inner exception.
            exc.AddRelatedException(DevCommException.CreateErrorResponse(132, DevType.Multilogger));
            return exc;
        }

        // Explain an exception to a user
        [Fact]
        public void UserMessage_GivesTheKindsTextThenTheTopMessage()
        {
            // An unrecognised exception gives its kind's text, here "Fix exception.", then its own
            // message on a second line.
            Assert.Equal(Lines("Fix exception.", "disk full"), new ExcExplorer(new Exception("disk full")).UserMessage);
        }

        [Fact]
        public void Constructor_TellsApartEachKind()
        {
            // A DevCommException or OperationException keeps its kind after ExceptionToFault, as
            // the next asserts check.
            Assert.Equal(ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException, new ExcExplorer(DevCommException.Create("x")).ExcType);
            Assert.Equal(ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException, new ExcExplorer(new OperationException("x")).ExcType);
            Assert.Equal(ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException, new ExcExplorer(ExcHelper.ExceptionToFault(DevCommException.Create("x"))).ExcType);
            Assert.Equal(ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException, new ExcExplorer(ExcHelper.ExceptionToFault(new OperationException("x"))).ExcType);
            // A plain Exception sent through ExceptionToFault becomes the CommService kind, while
            // the same kind of exception used directly is NotRecogonizedException.
            Assert.Equal(ExcTypeEnum.CommServiceExc_In_SMFaultExc_In_LocalException, new ExcExplorer(ExcHelper.ExceptionToFault(new Exception("x"))).ExcType);
            Assert.Equal(ExcTypeEnum.Unhandled_SMFaultExc_In_LocalException, new ExcExplorer(UnhandledFault()).ExcType);
            Assert.Equal(ExcTypeEnum.SMCommExcDetail_In_SMFaultExc_In_LocalException,
                new ExcExplorer(new FaultException<CommunicationException>(new CommunicationException("x"), "r")).ExcType);
            // A FaultException without a detail type falls to the plain fault kind.
            Assert.Equal(ExcTypeEnum.FaultExc_In_LocalException, new ExcExplorer(new FaultException("x")).ExcType);
            Assert.Equal(ExcTypeEnum.NotRecogonizedException, new ExcExplorer(new Exception("x")).ExcType);
        }

        [Fact]
        public void UserMessage_ForEachKind()
        {
            // The first line is the text for the error value, the second the exception's own
            // message.
            Assert.Equal(Lines(DevCommFailed, "Read failed"), new ExcExplorer(DevCommException.Create("Read failed")).UserMessage);
            Assert.Equal(Lines(DevCommFailed, "Read failed"), new ExcExplorer(ExcHelper.ExceptionToFault(DevCommException.Create("Read failed"))).UserMessage);
            // For an OperationException the first line is the text of its error value, here
            // OpNotFndByTicket.
            Assert.Equal(Lines("Operation with such a ticket was not found.", "no op"),
                new ExcExplorer(ExcHelper.ExceptionToFault(new OperationException("no op", OperationErrorEnum.OpNotFndByTicket))).UserMessage);
            Assert.Equal(Lines("CommService exception.", "disk full"), new ExcExplorer(ExcHelper.ExceptionToFault(new Exception("disk full"))).UserMessage);
            // For a WCF fault with a detail, the second line is the fault reason, a colon and a
            // space, then the detail's message.
            Assert.Equal(Lines("State machine exception caused by unhandled operation.", "Unhandled in service: outer"), new ExcExplorer(UnhandledFault()).UserMessage);
            Assert.Equal(Lines("State machine exception caused by communication.", "r: link down"),
                new ExcExplorer(new FaultException<CommunicationException>(new CommunicationException("link down"), "r")).UserMessage);
            Assert.Equal(Lines("State machine exception.", "refused"), new ExcExplorer(new FaultException("refused")).UserMessage);
            // no top message: the error's text alone
            Assert.Equal("Cannot perform operation because device is in PC setup mode.",
                new ExcExplorer(DevCommException.Create(DevCommErrorEnum.PCSetupActiveDetected)).UserMessage);
        }

        [Fact]
        public void NullException_GivesCannotGetInfoText()
        {
            // With null, every text property returns the same fixed sentence rather than throwing.
            ExcExplorer explorer = new ExcExplorer(null);
            Assert.Equal(CannotGetInfo, explorer.UserMessage);
            Assert.Equal(CannotGetInfo, explorer.UserMessageWithAllMessages);
            Assert.Equal(CannotGetInfo, explorer.FullDebug);
        }

        // Say what a device answered
        [Fact]
        public void UserMessage_NamesTheDevicesTextAndCode()
        {
            // The first line fills the ErrorResponseFromDevice template "Device responded:
            // {0}(MsgCode={1})." with the device's text and the code; for a Multilogger and code
            // 129 that text is "Device responded: Unsupported code (MsgCode=129).", so the
            // expected line holds the prefix twice.
            string expected = "Device responded: Device responded: Unsupported code (MsgCode=129).(MsgCode=129).";
            DevCommException exc = DevCommException.CreateErrorResponse(129, DevType.Multilogger);
            Assert.Equal(Lines(expected, exc.Message), new ExcExplorer(exc).UserMessage);
            Assert.Equal(Lines(expected, exc.Message), new ExcExplorer(ExcHelper.ExceptionToFault(exc)).UserMessage);
        }

        [Fact]
        public void DeviceText_DependsOnDeviceTypeAndFallsBackToTheNumber()
        {
            // Keeps only the first user-message line, which is the template filled with the
            // device's text.
            string First(byte code, DevType devType) =>
                new ExcExplorer(DevCommException.CreateErrorResponse(code, devType)).UserMessage.Split(NL)[0];

            // A RtLogger has its own text for code 3 and a Multilogger falls back to its
            // unsupported-code text, while Ulogger and Invalid put the bare number in place of a
            // text.
            Assert.Equal("Device responded: Last record could not be read out because device has no records. Try again later (ResponseCode=3).(MsgCode=3).", First(3, DevType.RtLogger));
            Assert.Equal("Device responded: Device responded: Unsupported code (MsgCode=212).(MsgCode=212).", First(212, DevType.Multilogger));
            Assert.Equal("Device responded: 212(MsgCode=212).", First(212, DevType.Ulogger));
            Assert.Equal("Device responded: 129(MsgCode=129).", First(129, DevType.Invalid));
        }

        // List every message of a chain
        [Fact]
        public void UserMessageWithAllMessages_ListsExceptionRelatedAndInner()
        {
            DevCommException exc = DevCommWithRelatedAndInner();
            string related = exc.GetRelatedException(0).Message;
            // Bullets start at column 0 with "- "; a related exception is two spaces deeper, and
            // the inner exception comes back to the top level.
            string messages = Lines("- Read failed", "  - " + related, "- No answer", "");
            // The full text is the two user-message lines and a blank line, then the bullet list,
            // then one more line break.
            string user = Lines("Cannot open communication interface with desired configuration.", "Read failed", "");

            Assert.Equal(user + messages + NL, new ExcExplorer(exc).UserMessageWithAllMessages);
            Assert.Equal(user + messages + NL, new ExcExplorer(ExcHelper.ExceptionToFault(exc)).UserMessageWithAllMessages);
        }

        [Fact]
        public void UserMessageWithAllMessages_ForWcfFaults()
        {
            // For a fault, the reason comes first, then the detail's message and its inner message
            // as top-level bullets; only the tail of the text is checked.
            Assert.EndsWith(Lines("Unhandled in service", "- outer", "- inner", "", ""), new ExcExplorer(UnhandledFault()).UserMessageWithAllMessages);

            CommunicationException detail = new CommunicationException("link down", new Exception("socket closed"));
            Assert.EndsWith(Lines("r", "- link down", "- socket closed", "", ""),
                new ExcExplorer(new FaultException<CommunicationException>(detail, "r")).UserMessageWithAllMessages);
        }

        // Full debug report
        [Fact]
        public void FullDebug_HasTitledBlocksAndEndsWithUserMessage()
        {
            ExcExplorer explorer = new ExcExplorer(DevCommWithRelatedAndInner());
            string debug = explorer.FullDebug;

            // A 60-character rule frames the title; each property name takes a line and its value
            // follows, indented two spaces. HelpLink, Source and StackTrace are empty here because
            // the exception was created and never thrown. The related block begins indented four
            // spaces and is numbered from 1.
            Assert.StartsWith(Lines(new string('#', 60), "Top most exception", new string('#', 60), "Type", "  Melvitia.Exceptions.DevComm.DevCommException",
                "Message", "  Read failed", "HelpLink", "", "Source", "", "StackTrace", "", "DevCommException.Error", "  CannotOpenCommIntf",
                "DevCommException.DeviceErrorResponseCode", "  0", "    " + new string('#', 60), "    DevCommExc Related exception position (1)"), debug);
            // Inside the related block, values are indented six spaces, and the response code is
            // shown as the device's text, not as a number like the top's 0.
            Assert.Contains(Lines("    DevCommException.DeviceErrorResponseCode", "      Device responded: Unsupported record index (MsgCode=132)."), debug);
            // The inner chain comes after the related block at the top's indent, numbered by level
            // from 1.
            Assert.Contains(Lines("Inner exception level (1)", new string('#', 60), "Type", "  System.TimeoutException", "Message", "  No answer"), debug);
            // The report ends with the user message under its own heading.
            Assert.EndsWith(Lines("UserMessage", explorer.UserMessage, ""), debug);
        }

        [Fact]
        public void FullDebug_ForFaultsAndOperationAndAggregate()
        {
            // After the fault, the report has no HelpLink or Source lines between Message and
            // StackTrace, yet the error value, the related block and the inner chain remain.
            string fault = new ExcExplorer(ExcHelper.ExceptionToFault(DevCommWithRelatedAndInner())).FullDebug;
            Assert.Contains(Lines("Message", "  Read failed", "StackTrace", "", "DevCommException.Error", "  CannotOpenCommIntf"), fault);
            Assert.Contains(Lines("    DevCommExc Related exception position (1)"), fault);
            Assert.Contains(Lines("Inner exception level (1)", new string('#', 60), "Type", "  System.TimeoutException"), fault);

            // An OperationException adds its error value after the common properties.
            Assert.Contains(Lines("OperationException.Error", "  SameOpInProgress"), new ExcExplorer(new OperationException("busy", OperationErrorEnum.SameOpInProgress)).FullDebug);

            string unhandled = new ExcExplorer(UnhandledFault()).FullDebug;
            // A fault with a detail gets a TOP block titled with the fault's generic type, then a
            // DETAIL block that reports the detail as an exception, with its inner chain numbered
            // as usual.
            Assert.StartsWith(Lines(new string('#', 60), "FaultException<System.ServiceModel.ExceptionDetail> TOP"), unhandled);
            Assert.Contains(Lines("FaultException<System.ServiceModel.ExceptionDetail>DETAIL", new string('#', 60), "Type", "  System.InvalidOperationException"), unhandled);
            Assert.Contains(Lines("Inner exception level (1)", new string('#', 60), "Type", "  System.Exception", "Message", "  inner"), unhandled);

            string communication = new ExcExplorer(new FaultException<CommunicationException>(new CommunicationException("link down"), "r")).FullDebug;
            Assert.StartsWith(Lines(new string('#', 60), "FaultException<System.ServiceModel.CommunicationException> TOP"), communication);
            Assert.Contains(Lines("FaultException<System.ServiceModel.CommunicationException>DETAIL", new string('#', 60), "Type", "  System.ServiceModel.CommunicationException", "Message", "  link down"), communication);

            string aggregate = new ExcExplorer(new AggregateException("many", new Exception("first"), new Exception("second"))).FullDebug;
            // The first aggregated item is also the aggregate's InnerException, so it is not
            // printed again; the second item is printed in full. Each label names the inner level
            // it hangs from and the item's index.
            Assert.Contains(Lines("AGGREGATED on: Inner exc level (1), Aggregated exc index (0):", new string('#', 60), "...aggregated[(0)] is same as inner exception above"), aggregate);
            Assert.Contains(Lines("AGGREGATED on: Inner exc level (1), Aggregated exc index (1):", new string('#', 60), "Type", "  System.Exception", "Message", "  second"), aggregate);
        }

        [Fact]
        public void FullDebug_NumbersInnerLevelsFromTheStartOfEachChain()
        {
            // Two related exceptions, and only the second has an inner one. That inner chain
            // starts again at level 1 and is indented eight spaces, four more than the related
            // block's title.
            DevCommException top = DevCommException.Create("top", DevCommErrorEnum.FailReadFWID);
            top.AddRelatedException(DevCommException.Create("rel1", DevCommErrorEnum.FailGetBaseAddr));
            top.AddRelatedException(DevCommException.Create("rel2", new Exception("rel2 inner"), DevCommErrorEnum.FailGetBaseAddr));
            string relatedInner = Lines("        Inner exception level (1)", "        " + new string('#', 60), "        Type", "          System.Exception");
            Assert.Contains(relatedInner, new ExcExplorer(top).FullDebug);
            Assert.Contains(relatedInner, new ExcExplorer(ExcHelper.ExceptionToFault(top)).FullDebug);

            string aggregate = new ExcExplorer(new AggregateException("many", new Exception("first", new Exception("first inner")), new Exception("second", new Exception("second inner")))).FullDebug;
            // Inside an aggregate, an item's own inner exception counts on from the item's level,
            // so "second inner" sits at level 2.
            Assert.Contains(Lines("Inner exception level (2)", new string('#', 60), "Type", "  System.Exception", "Message", "  second inner"), aggregate);
        }

        // Read the error value
        [Fact]
        public void ErrorValues_LocalInFaultOrNotAvailable()
        {
            DevCommException devComm = DevCommException.Create("x", DevCommErrorEnum.FailReadFWID);
            OperationException operation = new OperationException("x", OperationErrorEnum.SameOpInProgress);

            Assert.Equal(DevCommErrorEnum.FailReadFWID, new ExcExplorer(devComm).DevCommExcError);
            Assert.Equal(DevCommErrorEnum.FailReadFWID, new ExcExplorer(ExcHelper.ExceptionToFault(devComm)).DevCommExcError);
            Assert.Equal(OperationErrorEnum.SameOpInProgress, new ExcExplorer(operation).OperationExcError);
            Assert.Equal(OperationErrorEnum.SameOpInProgress, new ExcExplorer(ExcHelper.ExceptionToFault(operation)).OperationExcError);

            // A value of the other kind, or of a plain exception, reads as NotAvailable, not
            // Unspecified.
            Assert.Equal(DevCommErrorEnum.NotAvailable, new ExcExplorer(operation).DevCommExcError);
            Assert.Equal(OperationErrorEnum.NotAvailable, new ExcExplorer(devComm).OperationExcError);
            Assert.Equal(DevCommErrorEnum.NotAvailable, new ExcExplorer(new Exception("x")).DevCommExcError);
        }
    }
}

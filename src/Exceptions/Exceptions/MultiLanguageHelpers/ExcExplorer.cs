/*
 * Wraps one exception, classifies it once in the constructor and then builds user-facing and debug
 * text from that classification. The constructor sets Exc and ExcType, which have private setters
 * and are not changed afterwards. UserMessage joins GetUserMessage, which gives a localized text
 * chosen by error enum or by ExcType, with TopMessage, which gives the raw message of the
 * outermost useful level. UserMessageWithAllMessages adds AllMessages, a recursive "- " list over
 * inner and related exceptions. FullDebug builds a banner-separated dump through the recursive
 * *AllDebug helpers, which take a depth counter and an indent level.
 */
using Melvitia.Exceptions.DevComm;
using Melvitia.Exceptions.Common;
using Melvitia.Exceptions.Operation;
using System;
using System.Text;
using Melvitia.StringUtils;
using Melvitia.Exceptions.Resources;
using System.ServiceModel;

namespace Melvitia.Exceptions
{
    /// <summary>
    /// Explorer for generic exception type like <see cref="Exception"/>. This object provides some help methods and properities support more operations.
    /// </summary>
    public class ExcExplorer
    {
        #region Indent value options

        /// <summary>
        /// Indentation passed to AppendTextWithIndent for a value under its label, and for each
        /// nesting step of related exceptions in the message lists.
        /// </summary>
        private const int INDENT_VALUES = 2;
        /// <summary>
        /// Indentation unit for each nesting level of debug blocks: inner-exception blocks get
        /// indentLevel times this value, and related-exception blocks get one extra unit.
        /// </summary>
        private const int INDENT_RELATED_EXCS = 4;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an instance of the ExcExplorer class.<br />
        /// Normally, throw and catch the exception (like following code snippet), so that the excpetion could be delivered to caller for more information.<br />
        /// <code>
        /// catch (Exception e)<br />
        /// {<br />
        /// &#160;&#160;&#160;&#160;var ex = new XxxException("Xxx Exception on XY.", e);<br />
        /// &#160;&#160;&#160;&#160;throw ex;<br />
        /// }
        /// </code>
        /// </summary>
        /// <param name="e">
        /// The exception to be explored. Could be any exception.
        /// </param>
        public ExcExplorer(Exception e)
        {
            // A null exception is accepted: every type test below is false for null, so ExcType
            // becomes NotRecogonizedException, and the public text properties return the null-info
            // string instead.
            Exc = e;

            //check type of the e
            if (e is FaultException<CommServiceFaultDetail>)
            {
                //the Exc throw out from ServiceModel service.
                CommServiceFaultDetail fault = (e as FaultException<CommServiceFaultDetail>).Detail;

                // A null Detail fails both subtype tests and is classed as a plain
                // CommServiceException detail.
                if (fault is DevCommExcDetail)
                {
                    //DevCommExceptionDetail from DevComm service through ServiceModel
                    ExcType = ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException;
                }
                else if (fault is OperationExcDetail)
                {
                    //OperationExceptionDetail from Operation service through ServiceModel
                    ExcType = ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException;
                }
                else
                {
                    //Other CommServiceFaultDetail derived exception detail from the local services through ServiceModel
                    ExcType = ExcTypeEnum.CommServiceExc_In_SMFaultExc_In_LocalException;
                }
            }

            //unhandled exception detail from the .NET WCF framework
            else if (e is FaultException<ExceptionDetail>)
            {
                //unhandled SM's Exception details regarding to the local service throw out from the ServiceModel service accessing
                ExcType = ExcTypeEnum.Unhandled_SMFaultExc_In_LocalException;
            }
            //communication exception raised from the .NET WCF framework
            else if (e is FaultException<CommunicationException>)
            {
                // This test and the ExceptionDetail test must stay before the plain FaultException
                // test, because FaultException<T> derives from FaultException and would otherwise
                // be caught there.
                ExcType = ExcTypeEnum.SMCommExcDetail_In_SMFaultExc_In_LocalException;
            }
            //FaultException the original exception from service
            else if (e is FaultException)
            {
                // Reached by a non-generic FaultException, or by a FaultException<T> whose T none
                // of the tests above matched.
                ExcType = ExcTypeEnum.FaultExc_In_LocalException;
            }

            //basic LocalException from the local services directly
            else if (e is CommServiceException)
            {
                //DevCommExceptionDetail from DevComm service directly 
                if (e is DevCommException)
                {
                    // A DevCommException thrown directly gets the same ExcType as one wrapped in a
                    // FaultException, so later code tests `Exc is
                    // FaultException<CommServiceFaultDetail>` to tell the two forms apart. It
                    // reaches this branch only if it is also a CommServiceException.
                    ExcType = ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException;
                }
                //OperationExceptionDetail from Operation service directly
                else if (e is OperationException)
                {
                    ExcType = ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException;
                }
                //Other CommServiceFaultDetail derived exception detail from the local services directly
                else
                {
                    ExcType = ExcTypeEnum.CommServiceExc_In_SMFaultExc_In_LocalException;
                }
            }
            //Not recognized exception type
            else
            {
                //probably some new service, but this helper not updated.
                ExcType = ExcTypeEnum.NotRecogonizedException;
            }
        }

        #endregion

        #region Public methods 

        /// <summary>
        /// Get the exception object
        /// </summary>
        public Exception Exc { get; private set; }

        /// <summary>
        /// Get the exception type (DevComm / Operation / CommServiceException / Unhandled exception)
        /// </summary>
        public ExcTypeEnum ExcType { get; private set; }

        /// <summary>
        /// Get the user message for the <paramref name="Exc"/>.<br />
        /// If the exception include more like the exception genearted by framework (WCF, DotNet), the user message also contains the top level user message.
        /// </summary>
        public string UserMessage
        {
            // Example: for a wrapped DevComm detail, the result is the localized text for its
            // Error enum, a line break, and then the detail's own Message.
            get
            {
                // "exc" is null no exception
                if (Exc == null)
                {
                    return StrLocal.FixExcCannotGetInfoBecauseNull;
                }

                //normal parts
                string userMessage = GetUserMessage();

                //special parts for unexpected / framewor level exception
                string topMessage = TopMessage();
                // A null top message also passes this test. StringBuilder.Append(null) adds
                // nothing, so the result is then the user message followed by a line break.
                if (topMessage != string.Empty)
                {
                    //affect "UserMessage"
                    return new StringBuilder(userMessage).AppendLine().Append(topMessage).ToString();
                }

                return userMessage;
            }
        }

        /// <summary>
        /// Get the user message for the <paramref name="Exc"/> include all messages in the exception. For debug purpose.
        /// </summary>
        public string UserMessageWithAllMessages
        {
            // Both parts go through AppendLine, so the result ends with a line break. UserMessage
            // comes first, then the "- " list of every nested message.
            get
            {
                // "exc" is null no exception
                if (Exc == null)
                {
                    return StrLocal.FixExcCannotGetInfoBecauseNull;
                }

                return new StringBuilder()
                    .AppendLine(UserMessage)
                    .AppendLine(AllMessages)
                    .ToString();
            }
        }

        /// <summary>
        /// Get the debug message for the <paramref name="Exc"/>.
        /// </summary>
        public string FullDebug
        {
            get
            {
                // "exc" is null no exception
                if (Exc == null)
                {
                    return StrLocal.FixExcCannotGetInfoBecauseNull;
                }

                // The ExceptionDetail and CommunicationException branches below assign with "="
                // and so replace this title with their own TOP/DETAIL header. The other paths keep
                // it and append to it.
                string result = GetDebugTitle("Top most exception");
                // Starts the detail dump at inner level 1 and indent level 0. Because the if/else
                // chain below has no branch for this fault type, it also falls through to the
                // else, so the FaultException itself is dumped after its detail.
                if (Exc is FaultException<CommServiceFaultDetail>)
                {
                    // detail in our commservices, related exceptions and inner exceptions
                    result += GetCommServiceFaultDetailAllDebug((Exc as FaultException<CommServiceFaultDetail>).Detail, 1, 0);
                }

                // detail in oport services which may issue unexcepted exceptions like aggregated exception
                if (Exc is FaultException<ExceptionDetail>)
                {
                    // general info for FaultException
                    result = GetFaultExceptionTopDebug(Exc as FaultException, "FaultException<System.ServiceModel.ExceptionDetail>")
                        + GetServiceModelFaultDetailAllDebug((Exc as FaultException<ExceptionDetail>).Detail, 1);
                }
                else if (Exc is FaultException<CommunicationException>) // detail in oport services which may issue unexcepted exceptions like aggregated exception
                {
                    // general info for FaultException
                    result = GetFaultExceptionTopDebug(Exc as FaultException, "FaultException<System.ServiceModel.CommunicationException>")
                        // specific fault info for FaultException<CommunicationException>
                        + GetExcAllDebug((Exc as FaultException<CommunicationException>).Detail, 1, 0);
                }
                else
                {
                    // Used for directly thrown exceptions, plain FaultExceptions, unrecognized
                    // types and, as noted above, wrapped CommServiceFaultDetail faults.
                    result += GetExcAllDebug(Exc, 1, 0);
                }

                // for user result
                StringBuilder userMessageBuilder = new StringBuilder();
                // The user message is always the last block, so a debug dump also shows what the
                // user was told.
                userMessageBuilder
                    .AppendLine("UserMessage")
                    .AppendTextWithIndent(UserMessage);

                result += userMessageBuilder.ToString();

                return result;
            }
        }

        #endregion

        /// <summary>
        /// Conveience property to get error detail (<see cref="DevCommErrorEnum"/>) of <see cref="DevCommException"/> from DevComm service.<br />
        /// (Caller must be sure whether this property is valid.)
        /// </summary>
        public DevCommErrorEnum DevCommExcError
        {
            // This property and the one below rely on the constructor's rule that this ExcType is
            // set only when the detail is a DevCommExcDetail or the exception is a
            // DevCommException. The matching cast below therefore does not yield null.
            get
            {
                if (ExcType == ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException)
                {
                    if (Exc is FaultException<CommServiceFaultDetail>)
                    {
                        // The fault form carries the error in its detail object. The direct form
                        // carries it on the exception.
                        return ((Exc as FaultException<CommServiceFaultDetail>).Detail as DevCommExcDetail).Error;
                    }
                    return (Exc as DevCommException).Error;
                }
                else
                {
                    //suppose which component didn't know DevCommErrorEnum
                    return DevCommErrorEnum.NotAvailable;
                }
            }
        }

        /// <summary>
        /// Conveience property to get error detail (<see cref="OperationErrorEnum"/>) of <see cref="OperationException"/> from Operation service.<br />
        /// (Caller must be sure whether this property is valid.)
        /// </summary>
        public OperationErrorEnum OperationExcError
        {
            // Same scheme as DevCommExcError: the matching ExcType guarantees an
            // OperationExcDetail detail or an OperationException. Every other type gets
            // NotAvailable.
            get
            {
                if (ExcType == ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException)
                {
                    if (Exc is FaultException<CommServiceFaultDetail>)
                    {
                        return ((Exc as FaultException<CommServiceFaultDetail>).Detail as OperationExcDetail).Error;
                    }
                    return (Exc as OperationException).Error;
                }
                else
                {
                    //suppose which component didn't know OperationErrorEnum
                    return OperationErrorEnum.NotAvailable;
                }
            }
        }

        /// <summary>
        /// Get <see cref="IDevCommException.Error"/> or <see cref="IOperationException.Error"/>'s description.
        /// </summary>
        /// <returns></returns>
        private string GetUserMessage()
        {
            // just for temp. will be used in following if.
            IDevCommException devCommException = null;
            // At most one of the two variables is set below. The final checks pick the message
            // source from whichever one is non-null.
            IOperationException operationException = null;

            // Types other than DevComm and Operation have no error enum, so their message comes
            // from a per-ExcType lookup.
            if (this.ExcType != ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException
                && this.ExcType != ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException)
            {
                return ExcTypeHelper.GetUserMsg(this.ExcType);
            }
            else
            {
                // Only the two ExcType values checked above get here, and the constructor sets
                // them only for these two shapes of Exc. The throwing branches are left for
                // combinations the constructor does not produce.
                if (Exc is FaultException<CommServiceFaultDetail>)
                {
                    FaultException<CommServiceFaultDetail> fe = Exc as FaultException<CommServiceFaultDetail>;

                    if (this.ExcType == ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException)
                    {
                        devCommException = fe.Detail as IDevCommException;
                    }
                    else if (this.ExcType == ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException)
                    {
                        operationException = fe.Detail as IOperationException;
                    }
                    else
                    {
                        throw new NotImplementedException(String.Format("{0}.{1} Exc is FaultException<CommServiceFaultDetail> but not implemented for {2}", nameof(ExcExplorer), "GetUserMessage", this.ExcType));
                    }
                }
                else if (Exc is CommServiceException)
                {
                    CommServiceException e = Exc as CommServiceException;

                    if (this.ExcType == ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException)
                    {
                        devCommException = e as IDevCommException;
                    }
                    else if (this.ExcType == ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException)
                    {
                        operationException = e as IOperationException;
                    }
                    else
                    {
                        throw new NotImplementedException(String.Format("{0}.{1} Exc is CommServiceException but not implemented for {2}", nameof(ExcExplorer), "GetUserMessage", this.ExcType));
                    }
                }
                else
                {
                    throw new NotImplementedException(String.Format("{0}.{1} not implemented for {2} (0)", nameof(ExcExplorer), "GetUserMessage", this.ExcType));
                }

                // If the detail or exception does not implement the matching interface, the `as`
                // cast leaves both variables null and the last branch throws.
                if (devCommException != null)
                {
                    //DevCommException
                    string devCommUserMessage = DevCommErrorHelper.GetUserMsg(devCommException.Error);
                    //Need format needs additional parameter
                    if (devCommException.Error == DevCommErrorEnum.ErrorResponseFromDevice)
                    {
                        // For this error, the localized text is a format string: argument {0} is
                        // the device response code rendered for its device type, and argument {1}
                        // is the raw code.
                        devCommUserMessage = String.Format(devCommUserMessage, DevErrorResponseCodes.ToString(devCommException.DeviceErrorResponseCode, devCommException.DevTypeForDevErrorResponse), devCommException.DeviceErrorResponseCode);
                    }
                    return devCommUserMessage;
                }
                else if (operationException != null)
                {
                    //OperationException
                    return OperationErrorHelper.GetUserMsg(operationException.Error);
                }
                else
                {
                    throw new NotImplementedException(String.Format("{0}.{1} not implemented for {2} (0)", nameof(ExcExplorer), "GetUserMessage", this.ExcType));
                }
            }
        }

        /// <summary>
        /// Gives the most specific raw message for each ExcType. The ServiceModel cases join the
        /// outer message and the detail message as "outer: detail".
        /// </summary>
        private string TopMessage()
        {
            // "exc" is null no exception
            if (Exc == null)
            {
                return StrLocal.FixExcCannotGetInfoBecauseNull;
            }

            // These three types cover both forms: the fault's Detail.Message is used when wrapped,
            // and the exception's own Message when thrown directly.
            if (ExcType == ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException
                || ExcType == ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException
                || ExcType == ExcTypeEnum.CommServiceExc_In_SMFaultExc_In_LocalException)
            {
                if (Exc is FaultException<CommServiceFaultDetail>)
                {
                    return (Exc as FaultException<CommServiceFaultDetail>).Detail.Message;
                }
                else
                {
                    return (Exc as CommServiceException).Message;
                }
            }
            // Example: outer message "Server error" and detail message "Timeout" give "Server
            // error: Timeout".
            if (ExcType == ExcTypeEnum.Unhandled_SMFaultExc_In_LocalException)
            {
                return Exc.Message + ": " + (Exc as FaultException<ExceptionDetail>).Detail.Message;
            }

            if (ExcType == ExcTypeEnum.SMCommExcDetail_In_SMFaultExc_In_LocalException)
            {
                return Exc.Message + ": " + (Exc as FaultException<CommunicationException>).Detail.Message;
            }
            if (ExcType == ExcTypeEnum.FaultExc_In_LocalException)
            {
                return (Exc as FaultException).Message;
            }
            else
            {
                // Covers NotRecogonizedException, including any exception the constructor could
                // not place.
                return Exc.Message;
            }
        }

        /// <summary>
        /// Lists every message in the chain, one "- " item each. The CommServiceFaultDetail form
        /// lists only the detail chain, while the two other fault forms first add the outer
        /// FaultException message on its own line.
        /// </summary>
        private string AllMessages
        {
            get
            {
                // "exc" is null no exception
                if (Exc == null)
                {
                    return StrLocal.FixExcCannotGetInfoBecauseNull;
                }

                if (Exc is FaultException<CommServiceFaultDetail>)
                {
                    return GetCommServiceFaultDetailAllMessages((Exc as FaultException<CommServiceFaultDetail>).Detail);
                }

                // detail in oport services which may issue unexcepted exceptions like aggregated exception
                if (Exc is FaultException<ExceptionDetail>)
                {
                    // general info
                    return Exc.Message + Environment.NewLine
                        // detail info
                        + GetServiceModelFaultDetailAllMessages((Exc as FaultException<ExceptionDetail>).Detail);
                }

                // Here the fault's Detail is itself an Exception, so the generic exception walker
                // handles it.
                if (Exc is FaultException<CommunicationException>)
                {
                    return
                        // general info
                        Exc.Message + Environment.NewLine
                        // detail info
                        + GetExcAllMessages((Exc as FaultException<CommunicationException>).Detail);
                }

                // others (exceptions)
                return GetExcAllMessages(Exc);
            }
        }

        /// <summary>
        /// Recursive walk. The detail's message comes first, then each related exception's full
        /// list indented by INDENT_VALUES, then the inner-exception chain at the same level.
        /// Because a related list is indented again at each level, nested related items move
        /// further right.
        /// </summary>
        private static string GetCommServiceFaultDetailAllMessages (CommServiceFaultDetail detail)
        {
            if (detail == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "CommServiceFaultDetail");
            }

            StringBuilder allMessagesBuilder = new StringBuilder();

            allMessagesBuilder
                .AppendListItem("- ", detail.Message);

            // Only DevComm details carry related exceptions, and a null collection is skipped.
            if (detail is DevCommExcDetail && (detail as DevCommExcDetail).RelatedExceptions != null)
            {
                // A foreach with an explicit element type casts each item, so every related entry
                // must be a DevCommExcDetail.
                foreach (DevCommExcDetail relatedExc in (detail as DevCommExcDetail).RelatedExceptions)
                {
                    allMessagesBuilder.AppendTextWithIndent(GetCommServiceFaultDetailAllMessages(relatedExc), INDENT_VALUES);
                }
            }

            // The inner list is appended without extra indent, so an inner chain reads as a flat
            // sequence of items.
            if (detail.InnerException != null)
            {
                allMessagesBuilder.Append(GetCommServiceFaultDetailAllMessages(detail.InnerException));
            }

            return allMessagesBuilder.ToString();
        }

        /// <summary>
        /// The ServiceModel detail has no related exceptions, so only the message and the inner
        /// chain are listed.
        /// </summary>
        private static string GetServiceModelFaultDetailAllMessages (ExceptionDetail detail)
        {
            if (detail == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "ExceptionDetail");
            }

            StringBuilder allMessagesBuilder = new StringBuilder();

            allMessagesBuilder
                .AppendListItem("- ", detail.Message);

            if (detail.InnerException != null)
            {
                allMessagesBuilder.Append(GetServiceModelFaultDetailAllMessages(detail.InnerException));
            }

            return allMessagesBuilder.ToString();
        }

        /// <summary>
        /// Same layout as the detail walker, for live exceptions. Related exceptions are read by
        /// index through RelatedExceptionsCount and GetRelatedException.
        /// </summary>
        private static string GetExcAllMessages (Exception e)
        {
            if (e == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "Exception");
            }

            StringBuilder allMessagesBuilder = new StringBuilder();

            allMessagesBuilder
                .AppendListItem("- ", e.Message);

            // Related exceptions exist only on DevCommException, and a count of zero skips the
            // loop.
            if (e is DevCommException && (e as DevCommException).RelatedExceptionsCount() > 0)
            {
                DevCommException dce = e as DevCommException;
                for (int relatedExcIdx = 0; relatedExcIdx < dce.RelatedExceptionsCount(); relatedExcIdx++)
                {
                    allMessagesBuilder.AppendTextWithIndent(GetExcAllMessages(dce.GetRelatedException(relatedExcIdx)), INDENT_VALUES);
                }
            }

            if (e.InnerException != null)
            {
                allMessagesBuilder.Append(GetExcAllMessages(e.InnerException));
            }

            return allMessagesBuilder.ToString();
        }

        /// <summary>
        /// innerExcLevel numbers the titles of the inner chain, and indentLevel sets how far nested
        /// blocks are pushed. Example: at indentLevel 0, related blocks get 0*4+4 = 4 and inner
        /// blocks get 0. A related exception is rendered at indentLevel 1, so its own related
        /// blocks get 8 and its inner blocks 4.
        /// </summary>
        private static string GetCommServiceFaultDetailAllDebug(CommServiceFaultDetail detail, int innerExcLevel, int indentLevel)
        {
            if (detail == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "CommServiceFaultDetail");
            }

            StringBuilder allDebugBuilder = new StringBuilder();

            allDebugBuilder
                .AppendLine("Type")
                .AppendTextWithIndent(detail.Type, INDENT_VALUES)

                .AppendLine("Message")
                .AppendTextWithIndent(detail.Message, INDENT_VALUES)

                .AppendLine("StackTrace")
                .AppendTextWithIndent(detail.StackTrace, INDENT_VALUES);

            // DevCommException(Detail) specific
            if (detail is DevCommExcDetail)
            {
                DevCommExcDetail devCommExcDetail = detail as DevCommExcDetail;

                allDebugBuilder
                    .AppendLine("DevCommException.Error")
                    .AppendTextWithIndent(devCommExcDetail.Error.ToString(), INDENT_VALUES)

                    .AppendLine("DevCommException.DeviceErrorResponseCode")
                    .AppendTextWithIndent(DevErrorResponseCodes.ToString(devCommExcDetail.DeviceErrorResponseCode, devCommExcDetail.DevTypeForDevErrorResponse), INDENT_VALUES);

                // related exceptions

                if (devCommExcDetail.RelatedExceptions != null)
                {
                    // A 1-based position shown in each related block's title.
                    int relatedExcPosition = 1;
                    foreach (DevCommExcDetail relatedExc in devCommExcDetail.RelatedExceptions)
                    {
                        // Each related exception starts its own numbering at inner level 1 and
                        // goes one indent level deeper.
                        allDebugBuilder
                            .AppendTextWithIndent(GetDebugTitle(String.Format("DevCommExc Related exception position ({0})", relatedExcPosition)), indentLevel * INDENT_RELATED_EXCS + INDENT_RELATED_EXCS) // INDENT_RELATED_EXCS means INDENT_TEXT

                            .AppendTextWithIndent(GetCommServiceFaultDetailAllDebug(relatedExc, 1, indentLevel + 1), indentLevel * INDENT_RELATED_EXCS + INDENT_RELATED_EXCS); // INDENT_RELATED_EXCS means INDENT_TEXT

                        relatedExcPosition++;
                    }
                }

            }

            // OperationException(Detail) specific
            if (detail is OperationExcDetail)
            {
                OperationExcDetail opExcDetail = detail as OperationExcDetail;

                allDebugBuilder
                    .AppendLine("OperationException.Error")
                        .AppendTextWithIndent(opExcDetail.Error.ToString(), INDENT_VALUES);
            }

            // inner exceptions
            if (detail.InnerException != null)
            {
                // The title shows the current level, and the prefix ++ hands level+1 to the
                // recursive call. For example, "Inner exception level (1)" is followed by a dump
                // whose own inner exception is titled level 2. Inner exceptions keep the same
                // indentLevel.
                allDebugBuilder
                    .AppendTextWithIndent(GetDebugTitle(String.Format("Inner exception level ({0})", innerExcLevel)), indentLevel * INDENT_RELATED_EXCS) // INDENT_RELATED_EXCS means INDENT_TEXT
                    .AppendTextWithIndent(GetCommServiceFaultDetailAllDebug(detail.InnerException, ++innerExcLevel, indentLevel), indentLevel * INDENT_RELATED_EXCS); // INDENT_RELATED_EXCS means INDENT_TEXT

            }

            return allDebugBuilder.ToString();
        }

        /// <summary>
        /// Simpler variant for ServiceModel details: it takes no indent level, so each inner block
        /// is written flat after a title and an extra line break.
        /// </summary>
        private static string GetServiceModelFaultDetailAllDebug(ExceptionDetail detail, int innerExcLevel)
        {
            if (detail == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "ExceptionDetail");
            }

            StringBuilder allDebugBuilder = new StringBuilder();

            allDebugBuilder
                .AppendLine("Type")
                .AppendTextWithIndent(detail.Type, INDENT_VALUES)

                .AppendLine("Message")
                .AppendTextWithIndent(detail.Message, INDENT_VALUES)

                .AppendLine("HelpLink")
                .AppendTextWithIndent(detail.HelpLink, INDENT_VALUES)

                .AppendLine("StackTrace")
                .AppendTextWithIndent(detail.StackTrace, INDENT_VALUES);

            // for inner exceptions

            if (detail.InnerException != null)
            {
                // Uses the level before the increment on the next line, so the numbering runs 1,
                // 2, 3 down the chain.
                allDebugBuilder.Append(GetDebugTitle(String.Format("Inner exception level ({0})", innerExcLevel)));

                allDebugBuilder.AppendLine(GetServiceModelFaultDetailAllDebug(detail.InnerException, ++innerExcLevel));
            }

            return allDebugBuilder.ToString();
        }

        /// <summary>
        /// The most complete dump. It adds Source, DevComm and Operation fields, related
        /// exceptions, the inner exception, and every member of an AggregateException, with the
        /// same level and indent rules as the CommServiceFaultDetail dump.
        /// </summary>
        private static string GetExcAllDebug(Exception exc, int innerExcLevel, int indentLevel)
        {
            if (exc == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "Exception");
            }

            StringBuilder allDebugBuilder = new StringBuilder();

            allDebugBuilder
                .AppendLine("Type")
                .AppendTextWithIndent(exc.GetType().ToString(), INDENT_VALUES)

                .AppendLine("Message")
                .AppendTextWithIndent(exc.Message, INDENT_VALUES)

                .AppendLine("HelpLink")
                .AppendTextWithIndent(exc.HelpLink, INDENT_VALUES)

                .AppendLine("Source")
                .AppendTextWithIndent(exc.Source, INDENT_VALUES)

                .AppendLine("StackTrace")
                .AppendTextWithIndent(exc.StackTrace, INDENT_VALUES);

            // DevCommException specific
            if (exc is DevCommException)
            {
                DevCommException devCommExc = exc as DevCommException;

                allDebugBuilder
                    .AppendLine("DevCommException.Error")
                        .AppendTextWithIndent(devCommExc.Error.ToString(), INDENT_VALUES)

                    .AppendLine("DevCommException.DeviceErrorResponseCode")
                        .AppendTextWithIndent(DevErrorResponseCodes.ToString(devCommExc.DeviceErrorResponseCode, devCommExc.DevTypeForDevErrorResponse), INDENT_VALUES);

                // related exceptions

                if (devCommExc.RelatedExceptionsCount() > 0)
                {
                    // A 1-based position for the titles, kept apart from the 0-based index used to
                    // fetch each related exception.
                    int relatedExcPosition = 1;
                    for (int relatedExcIdx = 0; relatedExcIdx < devCommExc.RelatedExceptionsCount(); relatedExcIdx++)
                    {
                        allDebugBuilder
                            .AppendTextWithIndent(GetDebugTitle(String.Format("DevCommExc Related exception position ({0})", relatedExcPosition)), indentLevel * INDENT_RELATED_EXCS + INDENT_RELATED_EXCS) // INDENT_RELATED_EXCS means INDENT_TEXT
                            .AppendTextWithIndent(GetExcAllDebug(devCommExc.GetRelatedException(relatedExcIdx), 1, indentLevel + 1), indentLevel * INDENT_RELATED_EXCS + INDENT_RELATED_EXCS); // INDENT_RELATED_EXCS means INDENT_TEXT

                        relatedExcPosition++;
                    }
                }


            }

            // OperationException specific
            if (exc is OperationException)
            {
                OperationException operationExc = exc as OperationException;

                allDebugBuilder
                    .AppendLine("OperationException.Error")
                        .AppendTextWithIndent(operationExc.Error.ToString(), INDENT_VALUES);
            }

            // for inner exceptions

            if (exc.InnerException != null)
            {
                // Unlike the detail walker, this passes innerExcLevel + 1 without changing the
                // local, so the aggregate titles below still show this exception's own level.
                allDebugBuilder
                    .AppendTextWithIndent(GetDebugTitle(String.Format("Inner exception level ({0})", innerExcLevel)), indentLevel * INDENT_RELATED_EXCS) // INDENT_RELATED_EXCS means INDENT_TEXT
                    .AppendTextWithIndent(GetExcAllDebug(exc.InnerException, innerExcLevel + 1, indentLevel), indentLevel * INDENT_RELATED_EXCS); // INDENT_RELATED_EXCS means INDENT_TEXT
            }
            // an aggregated exception could conatins more exceptions, enumerate all inner exceptions and add a sparate title
            if (exc is AggregateException)
            {
                AggregateException bigException = exc as AggregateException;

                // A 0-based index shown in each aggregate title.
                int aggregatedExcPos = 0;
                foreach(Exception aggregatedExc in bigException.InnerExceptions)
                {
                    // Every member gets a title with this exception's inner level and its index,
                    // even when its body is only the placeholder line below.
                    allDebugBuilder.AppendTextWithIndent(GetDebugTitle(String.Format("AGGREGATED on: Inner exc level ({0}), Aggregated exc index ({1}):", innerExcLevel, aggregatedExcPos)), indentLevel * INDENT_RELATED_EXCS);

                    // the inner exception is already written above
                    if (exc.InnerException != null && exc.InnerException == aggregatedExc)
                    {
                        // AggregateException.InnerException is the first element of
                        // InnerExceptions. Comparing by reference here writes a pointer line
                        // instead of dumping that exception a second time. This line uses the
                        // default indent.
                        allDebugBuilder.AppendTextWithIndent(String.Format("...aggregated[({0})] is same as inner exception above", aggregatedExcPos));
                    }
                    else
                    {
                        // The other members are dumped one level deeper at the same indent, like
                        // an inner exception.
                        allDebugBuilder.AppendTextWithIndent(GetExcAllDebug(aggregatedExc, innerExcLevel + 1, indentLevel), indentLevel * INDENT_RELATED_EXCS);
                    }

                    aggregatedExcPos++;
                }
            }



            return allDebugBuilder.ToString();
        }

        /// <summary>
        /// Writes the outer FaultException's own fields between two banners. The first title is the
        /// prefix plus " TOP", and the second is the prefix plus "DETAIL" with no space, for
        /// example "FaultException&lt;System.ServiceModel.ExceptionDetail&gt;DETAIL". The caller
        /// appends the detail dump straight after the second banner.
        /// </summary>
        private static string GetFaultExceptionTopDebug(FaultException exc, string titlePrefix)
        {
            if (exc == null)
            {
                return String.Format(StrLocal.FmtExcCannotGetInfoBecauseNull, "FaultException");
            }

            StringBuilder allDebugBuilder = new StringBuilder();

            // output title for local exception
            allDebugBuilder.Append(GetDebugTitle((titlePrefix ?? String.Empty) + " TOP"));

            allDebugBuilder
                .AppendLine("Type")
                .AppendTextWithIndent(exc.GetType().ToString(), INDENT_VALUES)

                .AppendLine("Message")
                .AppendTextWithIndent(exc.Message, INDENT_VALUES)

                .AppendLine("HelpLink")
                .AppendTextWithIndent(exc.HelpLink, INDENT_VALUES)

                .AppendLine("StackTrace")
                .AppendTextWithIndent(exc.StackTrace, INDENT_VALUES);

            // output title for FaultException specific detail
            allDebugBuilder.Append(GetDebugTitle((titlePrefix ?? String.Empty) + "DETAIL"));

            return allDebugBuilder.ToString();
        }

        /// <summary>
        /// Three lines: a banner, the title (or an empty line when the title is null), and the same
        /// banner. This keeps each section easy to find in a long dump.
        /// </summary>
        private static string GetDebugTitle (string title)
        {
            #region hard codes

            return new StringBuilder()
                .AppendLine("############################################################")
                .AppendLine(title ?? String.Empty)
                .AppendLine("############################################################")
                .ToString();

            #endregion
        }
    }
}

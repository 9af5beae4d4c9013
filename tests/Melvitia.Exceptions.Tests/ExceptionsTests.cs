/*
 * Checks how exceptions become fault details that survive serialization, and the rules of the
 * DevComm and Operation exception types. RoundTrip sends a detail through DataContractSerializer
 * as WCF does. The assertions on its result show that derived detail types, related exceptions and
 * inner details all come back. Other tests cover the factory defaults, the argument and index
 * errors of the related-exception list, and a non-empty text for every value of the three enums.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Melvitia.Exceptions;
using Melvitia.Exceptions.Common;
using Melvitia.Exceptions.DevComm;
using Melvitia.Exceptions.Operation;
using Melvitia.Types;
using Xunit;

namespace Melvitia.Exceptions.Tests
{
    public class ExceptionsTests
    {
        /// <summary>
        /// The serializer is declared for the base CommServiceFaultDetail, so getting a derived
        /// type back shows the serializer knows that type.
        /// </summary>
        private static CommServiceFaultDetail RoundTrip(CommServiceFaultDetail detail)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(CommServiceFaultDetail));
            using MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, detail);
            // Rewinds before reading; otherwise ReadObject would start at the end of what was just
            // written.
            stream.Position = 0;
            return (CommServiceFaultDetail)serializer.ReadObject(stream);
        }

        // Turn a service's exception into a fault
        [Fact]
        public void ExceptionToFault_CarriesDetailThroughSerializer()
        {
            // The inner exception is an OperationException, so the detail's inner is expected to
            // be an OperationExcDetail carrying its message and error.
            DevCommException exc = DevCommException.Create("Read failed", new OperationException("busy", OperationErrorEnum.SameOpInProgress), DevCommErrorEnum.FailReadFWID);
            exc.AddRelatedException(DevCommException.CreateErrorResponse(130, DevType.Ulogger));

            FaultException<CommServiceFaultDetail> fault = Assert.IsType<FaultException<CommServiceFaultDetail>>(ExcHelper.ExceptionToFault(exc));
            // The fault reason is the top exception's message.
            Assert.Equal("Read failed", fault.Reason.ToString());

            DevCommExcDetail detail = Assert.IsType<DevCommExcDetail>(RoundTrip(fault.Detail));
            Assert.Equal(("Read failed", DevCommErrorEnum.FailReadFWID, typeof(DevCommException).ToString()), (detail.Message, detail.Error, detail.Type));
            DevCommExcDetail related = Assert.Single(detail.RelatedExceptions);
            // An error response keeps its code and device type next to the ErrorResponseFromDevice
            // error.
            Assert.Equal((DevCommErrorEnum.ErrorResponseFromDevice, (byte)130, DevType.Ulogger), (related.Error, related.DeviceErrorResponseCode, related.DevTypeForDevErrorResponse));
            OperationExcDetail inner = Assert.IsType<OperationExcDetail>(detail.InnerException);
            Assert.Equal(("busy", OperationErrorEnum.SameOpInProgress), (inner.Message, inner.Error));
        }

        [Fact]
        public void ExceptionToDetail_ChoosesDetailByType()
        {
            // An exception that is neither DevComm nor Operation gets the base detail type, with
            // its message, its type name and its inner chain, which ends with a null inner.
            CommServiceFaultDetail plain = RoundTrip(ExcHelper.ExceptionToDetail(new InvalidOperationException("outer", new Exception("inner"))));
            Assert.Equal(typeof(CommServiceFaultDetail), plain.GetType());
            Assert.Equal(("outer", "System.InvalidOperationException"), (plain.Message, plain.Type));
            Assert.Equal("inner", plain.InnerException.Message);
            Assert.Null(plain.InnerException.InnerException);

            Assert.IsType<OperationExcDetail>(RoundTrip(ExcHelper.ExceptionToDetail(new OperationException("x"))));
            // Without related exceptions, RelatedExceptions is null, not an empty list; this is
            // checked before any round trip.
            Assert.Null(Assert.IsType<DevCommExcDetail>(ExcHelper.ExceptionToDetail(DevCommException.Create("x"))).RelatedExceptions);
        }

        // Raise a device-communication error
        [Fact]
        public void DevCommException_CreateAndRelatedExceptions()
        {
            DevCommException exc = DevCommException.Create("x");
            // Create with only a message leaves the error Unspecified and the device type Invalid.
            Assert.Equal((DevCommErrorEnum.Unspecified, DevType.Invalid), (exc.Error, exc.DevTypeForDevErrorResponse));
            Assert.Equal(0, exc.RelatedExceptionsCount());

            DevCommException response = DevCommException.CreateErrorResponse(7, DevType.LoraSensor);
            exc.AddRelatedException(response);
            Assert.Equal(1, exc.RelatedExceptionsCount());
            Assert.Same(response, exc.GetRelatedException(0));
        }

        [Fact]
        public void DevCommException_ErrorPaths()
        {
            // Create rejects ErrorResponseFromDevice, the error value that CreateErrorResponse
            // sets, as the detail test shows.
            Assert.Throws<ArgumentException>(() => DevCommException.Create("x", DevCommErrorEnum.ErrorResponseFromDevice));
            // Reading a related exception when none was added is an invalid operation; on a list
            // of one, index 1 or -1 is out of range.
            Assert.Throws<InvalidOperationException>(() => DevCommException.Create("x").GetRelatedException(0));

            DevCommException exc = DevCommException.Create("x");
            exc.AddRelatedException(DevCommException.Create("y"));
            Assert.Throws<ArgumentOutOfRangeException>(() => exc.GetRelatedException(1));
            Assert.Throws<ArgumentOutOfRangeException>(() => exc.GetRelatedException(-1));
        }

        // Raise an operation error
        [Fact]
        public void OperationException_UnspecifiedUnlessErrorGiven()
        {
            // Error defaults to Unspecified and takes the given value when one is passed, whether
            // the constructor takes a message or an inner exception.
            Assert.Equal(OperationErrorEnum.Unspecified, new OperationException("x").Error);
            Assert.Equal(OperationErrorEnum.OpNotFndByTicket, new OperationException(new Exception("inner"), OperationErrorEnum.OpNotFndByTicket).Error);
        }

        // A message for every error value
        [Fact]
        public void Helpers_GiveATextForEveryValue()
        {
            // Loops over every defined value, so a member without a text fails here; the value's
            // name is the failure message.
            foreach (DevCommErrorEnum error in Enum.GetValues<DevCommErrorEnum>())
                Assert.False(string.IsNullOrEmpty(DevCommErrorHelper.GetUserMsg(error)), error.ToString());
            foreach (OperationErrorEnum error in Enum.GetValues<OperationErrorEnum>())
                Assert.False(string.IsNullOrEmpty(OperationErrorHelper.GetUserMsg(error)), error.ToString());
            foreach (ExcTypeEnum excType in Enum.GetValues<ExcTypeEnum>())
                Assert.False(string.IsNullOrEmpty(ExcTypeHelper.GetUserMsg(excType)), excType.ToString());

            // The device-response text is a composite format string, with the device's text at {0}
            // and the code at {1}.
            Assert.Equal("Device responded: {0}(MsgCode={1}).", DevCommErrorHelper.GetUserMsg(DevCommErrorEnum.ErrorResponseFromDevice));
            Assert.Equal("Operation on another device with same connection is in progress.", OperationErrorHelper.GetUserMsg(OperationErrorEnum.OpOnSameConnInProgressButDiffDevType));
            Assert.Equal("Cannot perform operation because it should be chained after another operation which cannot be performed.",
                OperationErrorHelper.GetUserMsg(OperationErrorEnum.OpIsChainSuccessorButAncestorOpFailed));
            Assert.Equal("Unknown error (exception passed was null).", ExcTypeHelper.GetUserMsg(ExcTypeEnum.UnknownError));
            Assert.Equal("Not available.", ExcTypeHelper.GetUserMsg(ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException));
        }
    }
}

/*
 * Copies a DevCommException's error code, device response byte and device type into a serializable
 * detail, beneath the message, stack trace and type captured by the base. Related exceptions are
 * converted recursively, each with its own nested list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Melvitia.Exceptions.Common;
using Melvitia.Types;

namespace Melvitia.Exceptions.DevComm {
	[DataContract]
	public class DevCommExcDetail : CommServiceFaultDetail, IDevCommException {
		[DataMember]
		public DevCommErrorEnum Error { get; private set; }

		[DataMember]
		public byte DeviceErrorResponseCode { get; private set; }

		[DataMember]
		public DevType DevTypeForDevErrorResponse { get; private set; }

		[DataMember]
		public List<DevCommExcDetail> RelatedExceptions;

		public DevCommExcDetail(DevCommException exception)
			: base(exception) {
			this.Error = exception.Error;
			this.DeviceErrorResponseCode = exception.DeviceErrorResponseCode;
			this.DevTypeForDevErrorResponse = exception.DevTypeForDevErrorResponse;
			// RelatedExceptions stays null when there are none, so no empty list is sent.
			if (exception.RelatedExceptionsCount() > 0) {
				RelatedExceptions = new List<DevCommExcDetail>();
				for (int i = 0; i < exception.RelatedExceptionsCount(); i++)
					RelatedExceptions.Add(new DevCommExcDetail(exception.GetRelatedException(i)));
			}
		}
	}
}

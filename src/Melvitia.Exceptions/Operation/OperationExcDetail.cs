/*
 * Adds the OperationException's error code to the base fault detail, so the code is serialized
 * alongside the message, stack trace and type.
 */
using System.Runtime.Serialization;
using Melvitia.Exceptions.Common;

namespace Melvitia.Exceptions.Operation {
	[DataContract]
	public class OperationExcDetail : CommServiceFaultDetail, IOperationException {
		private OperationErrorEnum error;

		[DataMember]
		public OperationErrorEnum Error {
			get { return this.error; }
			set { this.error = value; }
		}

		public OperationExcDetail(OperationException exception)
			: base(exception) {
				this.error = exception.Error;
		}
	}
}

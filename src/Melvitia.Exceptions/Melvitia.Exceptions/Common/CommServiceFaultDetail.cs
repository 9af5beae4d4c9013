/*
 * Snapshots an exception's message, stack trace and runtime type name into a data contract. Any
 * inner exception is converted through ExcHelper.ExceptionToDetail, so the chain nests as detail
 * objects. The KnownType entries let the serializer carry DevCommExcDetail and OperationExcDetail
 * wherever this base type is declared, including InnerException.
 */
using System;
using System.Runtime.Serialization;
using Melvitia.Exceptions.DevComm;
using Melvitia.Exceptions.Operation;

namespace Melvitia.Exceptions.Common {
	[DataContract]
	[KnownType(typeof(DevCommExcDetail))]
	[KnownType(typeof(OperationExcDetail))]
	public class CommServiceFaultDetail {
		private string type;
		private string message;
		private string stackTrace;
		private CommServiceFaultDetail innerException;

		public CommServiceFaultDetail(Exception exception) {
			if (exception == null)
				throw new ArgumentNullException("Parameter exception must not be null.");
			this.message = exception.Message;
			this.stackTrace = exception.StackTrace;
			// ToString on a Type gives the full name, such as
			// Melvitia.Exceptions.Operation.OperationException.
			this.type = exception.GetType().ToString();
			if (exception.InnerException != null)
				this.innerException = Exceptions.ExcHelper.ExceptionToDetail(exception.InnerException);
		}

		[DataMember]
		public CommServiceFaultDetail InnerException {
			get { return this.innerException; }
			set { this.innerException = value; }
		}

		[DataMember]
		public string Message {
			get { return this.message; }
			set { this.message = value; }
		}

		[DataMember]
		public string StackTrace {
			get { return this.stackTrace; }
			set { this.stackTrace = value; }
		}

		[DataMember]
		public string Type {
			get { return this.type; }
			set { this.type = value; }
		}
	}
}

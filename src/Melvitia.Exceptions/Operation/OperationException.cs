/*
 * Pairs an OperationErrorEnum code with an ordinary message and inner exception. The code is fixed
 * at construction, because Error has no setter.
 */
using System;
using Melvitia.Exceptions.Common;

namespace Melvitia.Exceptions.Operation {
	public class OperationException : CommServiceException, IOperationException {
		private OperationErrorEnum error;

		public OperationException(string message)
			: base(message) {
				// When only a message is given, the code defaults to Unspecified.
				this.error = OperationErrorEnum.Unspecified;
		}

		/// <summary>
		/// No message is passed, so the base Exception's default message applies.
		/// </summary>
		public OperationException(OperationErrorEnum error) {
			this.error = error;
		}

		public OperationException(string message, OperationErrorEnum error) 
			: base(message) {
				this.error = error;
		}

		public OperationException(Exception innerException, OperationErrorEnum error)
			: base(string.Empty, innerException) {
				this.error = error;
		}

		public OperationException(string message, Exception innerException, OperationErrorEnum error) 
			: base(message, innerException) {
				this.error = error;
		}

		public OperationErrorEnum Error {
			get { return this.error; }
		}
	}
}

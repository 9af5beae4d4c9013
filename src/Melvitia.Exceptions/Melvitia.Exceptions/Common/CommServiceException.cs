/*
 * Abstract base of DevCommException and OperationException; each constructor only forwards its
 * arguments to Exception.
 */
using System;

namespace Melvitia.Exceptions.Common {
	public abstract class CommServiceException : Exception {
		public CommServiceException()
			: base() { }

		public CommServiceException(string message)
			: base(message) { }

		public CommServiceException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}

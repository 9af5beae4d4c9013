/*
 * Carries a device communication error code, plus a device response byte and device type when the
 * error is a response from the device. Both constructors are private, so instances come only from
 * the static factories: Create covers every other code and CreateErrorResponse covers the device
 * response. Related exceptions are appended after creation and read back by index, as
 * DevCommExcDetail does.
 */
using System;
using System.Collections.Generic;
using Melvitia.Exceptions.Common;
using Melvitia.Types;

namespace Melvitia.Exceptions.DevComm {
	public class DevCommException : CommServiceException, IDevCommException {
		/// <summary>
		/// Created on the first AddRelatedException call; null means none were added.
		/// </summary>
		private List<DevCommException> relatedExceptions;

		public DevCommErrorEnum Error { get; private set; }
		public byte DeviceErrorResponseCode { get; private set; }
		public DevType DevTypeForDevErrorResponse { get; private set; }

		public void AddRelatedException(DevCommException exc) {
			if (this.relatedExceptions == null)
				this.relatedExceptions = new List<DevCommException>();
			this.relatedExceptions.Add(exc);
		}

		public int RelatedExceptionsCount() {
			if (this.relatedExceptions == null)
				return 0;
			else
				return this.relatedExceptions.Count;
		}

		/// <summary>
		/// Throws InvalidOperationException if nothing was ever added, otherwise
		/// ArgumentOutOfRangeException for an index outside 0 to Count minus 1.
		/// </summary>
		public DevCommException GetRelatedException(int index) {
			if (this.relatedExceptions == null)
				throw new InvalidOperationException("No related exception exists.");
			if (index < 0 || index >= this.relatedExceptions.Count)
				throw new ArgumentOutOfRangeException("index");
			return this.relatedExceptions[index];
		}

		public static DevCommException Create(string message) {
			return Create(message, null, DevCommErrorEnum.Unspecified);
		}

		public static DevCommException Create(DevCommErrorEnum error) {
			return Create(string.Empty, null, error);
		}

		public static DevCommException Create(string message, DevCommErrorEnum error) {
			return Create(message, null, error);
		}

		public static DevCommException Create(Exception innerException, DevCommErrorEnum error) {
			return Create(string.Empty, innerException, error);
		}

		/// <summary>
		/// Every other Create overload ends here, with an empty message or null inner exception
		/// filling the gaps. DevTypeForDevErrorResponse becomes Invalid and DeviceErrorResponseCode
		/// keeps its default of 0.
		/// </summary>
		public static DevCommException Create(string message, Exception innerException, DevCommErrorEnum error) {
			// Rejecting this code keeps ErrorResponseFromDevice paired with the response byte and
			// device type that CreateErrorResponse sets.
			if (error == DevCommErrorEnum.ErrorResponseFromDevice)
				throw new ArgumentException("When parameter error==ErrorResponseFromDevice call CreateErrorResponse instead of Create.");
			return new DevCommException(message, innerException) {
				Error = error,
				DevTypeForDevErrorResponse = DevType.Invalid
			};
		}

		/// <summary>
		/// No message or inner exception is passed, so the base Exception supplies its default
		/// message.
		/// </summary>
		public static DevCommException CreateErrorResponse(byte deviceErrorResponseCode, DevType devTypeForDevErrorResponse) {
			return new DevCommException() {
				Error = DevCommErrorEnum.ErrorResponseFromDevice,
				DeviceErrorResponseCode = deviceErrorResponseCode,
				DevTypeForDevErrorResponse = devTypeForDevErrorResponse
			};
		}

		private DevCommException() { }

		private DevCommException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}

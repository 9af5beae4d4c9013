/*
 * Translates operation-level error codes into localized user text from the StrLocal resources. The
 * codes cover concurrency conflicts, ticket lookups, result queries and chained operations. As
 * with device-communication errors, the static constructor evaluates every defined code once at
 * type initialization. A code left unmapped therefore makes the whole class unusable, rather than
 * failing only when that code is reported.
 */
using System;

namespace Melvitia.Exceptions.Operation {
	public static class OperationErrorHelper {
		/// <summary>
		/// The return values are ignored, and only a possible exception from the default branch
		/// matters here.
		/// </summary>
		static OperationErrorHelper() {
			foreach (OperationErrorEnum item in Enum.GetValues(typeof(OperationErrorEnum)))
				GetUserMsg(item);
		}

		public static string GetUserMsg(OperationErrorEnum error) {
			switch (error) {
				case OperationErrorEnum.NotAvailable:
					return Resources.StrLocal.FixNotAvailable;

				case OperationErrorEnum.Unspecified:
					return Resources.StrLocal.FixExcCSOp_Unspecified;

				case OperationErrorEnum.OpNotSupportedByDevice:
					return Resources.StrLocal.FixExcCSOp_OpNotSupportedByDevice;

				case OperationErrorEnum.OpOnSameConnInProgressButDiffDevType:
					return Resources.StrLocal.FixExcCSOp_OpOnSameConnInProgressButDiffDevType;

				case OperationErrorEnum.SameOpInProgress:
					return Resources.StrLocal.FixExcCSOp_SameOpInProgress;

				case OperationErrorEnum.SameOpInProgressWithDiffDevButOnlyOneOpPerIntfAllowed:
					return Resources.StrLocal.FixExcCSOp_SameOpInProgressWithDiffDevButOnlyOneOpPerIntfAllowed;

				case OperationErrorEnum.OpInProgressWithNotAllowedConcurency:
					return Resources.StrLocal.FixExcCSOp_OpInProgressWithNotAllowedConcurency;

				case OperationErrorEnum.OpNotFndByTicket:
					return Resources.StrLocal.FixExcCSOp_OpNotFndByTicket;

				case OperationErrorEnum.OpQueriedForResultButIsNotInDoneState:
					return Resources.StrLocal.FixExcCSOp_OpQueriedForResultButIsNotInDoneState;

				// Every reason a successor operation cannot join its chain ancestor shares one
				// message, from a wrong request data type to a failed ancestor. The user is
				// therefore not told which check failed.
				case OperationErrorEnum.OpIsChainSuccessorButInvalidRequestDataType:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorOpNotFoundByTicket:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorIsNotOfSameDevType:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorIsNotOfDemandedOpType:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorDevIdentHasDiffSN:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorDevConnNotEquals:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorOpNotDoneYet:
				case OperationErrorEnum.OpIsChainSuccessorButAncestorOpFailed:
					return Resources.StrLocal.FixExcCSOp_JoinChainOpFailed;

				case OperationErrorEnum.CannotCancelChainAncestorOpAlreadyUndertakenBySuccessorOp:
					return Resources.StrLocal.FixExcCSOp_CannotCancelChainAncestorOpAlreadyUndertakenBySuccessorOp;

				// The message names the method, the enum and the offending value, for example
				// "GetUserMsg not implemented for OperationErrorEnum.X".
				default:
					throw new NotImplementedException(string.Format("{0} not implemented for {1}.{2}", "GetUserMsg", "OperationErrorEnum", error));
			}
		}
	}
}

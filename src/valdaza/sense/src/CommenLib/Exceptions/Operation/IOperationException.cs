/*
 * Names the reasons an operation request can be refused or fail, such as concurrency conflicts,
 * lookups by ticket and checks on chained operations. The interface exposes one such reason.
 */
namespace Melvitia.Exceptions.Operation
{
    public enum OperationErrorEnum
    {
        /// <summary>
        /// NotAvailable is the default zero value. The other members follow in sequence, so their
        /// order fixes their numbers.
        /// </summary>
        NotAvailable = 0,
        Unspecified,
        OpNotSupportedByDevice,
        OpOnSameConnInProgressButDiffDevType,
        SameOpInProgress,
        SameOpInProgressWithDiffDevButOnlyOneOpPerIntfAllowed,
        OpInProgressWithNotAllowedConcurency,
        OpNotFndByTicket,
        OpQueriedForResultButIsNotInDoneState,
        OpIsChainSuccessorButInvalidRequestDataType,
        OpIsChainSuccessorButAncestorOpNotFoundByTicket,
        OpIsChainSuccessorButAncestorIsNotOfSameDevType,
        OpIsChainSuccessorButAncestorIsNotOfDemandedOpType,
        OpIsChainSuccessorButAncestorDevIdentHasDiffSN,
        OpIsChainSuccessorButAncestorDevConnNotEquals,
        OpIsChainSuccessorButAncestorOpNotDoneYet,
        OpIsChainSuccessorButAncestorOpFailed,
        CannotCancelChainAncestorOpAlreadyUndertakenBySuccessorOp
    }

    public interface IOperationException
    {
        OperationErrorEnum Error { get; }
    }
}

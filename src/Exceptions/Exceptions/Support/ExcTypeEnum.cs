namespace Melvitia.Exceptions
{
    /// <summary>
    /// The kinds of exception that <see cref="ExcExplorer"/> tells apart.
    /// </summary>
    public enum ExcTypeEnum
    {
        DevCommExc_In_SMFaultExc_In_LocalException,
        OperationExc_In_SMFaultExc_In_LocalException,
        CommServiceExc_In_SMFaultExc_In_LocalException,
        Unhandled_SMFaultExc_In_LocalException,
        SMCommExcDetail_In_SMFaultExc_In_LocalException,
        FaultExc_In_LocalException,
        NotRecogonizedException,
        UnknownError
    }
}

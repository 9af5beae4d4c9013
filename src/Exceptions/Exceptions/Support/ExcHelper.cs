using Melvitia.Exceptions.Common;
using Melvitia.Exceptions.DevComm;
using Melvitia.Exceptions.Operation;
using System;
using System.ServiceModel;

namespace Melvitia.Exceptions
{
    /// <summary>
    /// Provide some helper method for dealing with exceptions.
    /// </summary>
    public static class ExcHelper
    {
        /// <summary>
        /// To transform/transfer exceptions from LocalException (any <see cref="System.Exception"/> could be accepted to kinds of <see cref="FaultException"/>). 
        /// As a part of service methods, they could throw all below <see cref="FaultException"/> types.<br />
        /// e.g. <see cref="DevCommFaultException"/>, <see cref="OperationFaultException"/>, <see cref="CommServiceFaultException"/><br />
        ///     This helper method is to assit transforming from some LocalException(any <see cref="System.Exception"/> derived).<br />
        ///     (It's completed and recommanded than use derived-indepent <see cref="CommServiceFaultException"/> but only.)<br />
        /// <br />
        /// The .NET, and WCF defined framework exceptions (normal <see cref="Exception"/> and <see cref="FaultException"/> -> <see cref="FaultException"/>).<br />
        /// </summary>
        /// <param name="e">Which local exception that caller want to transform to the kinds of <see cref="FaultException"/></param>
        /// <returns>A transformed Exception object can be trnasfer by .NET WCF service models through</returns>
        public static FaultException ExceptionToFault(Exception e)
        {
            return new FaultException<CommServiceFaultDetail>(ExceptionToDetail(e), e.Message);
        }

        /// <summary>
        /// See <see cref="ExceptionToFault"/>
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static CommServiceFaultDetail ExceptionToDetail(Exception e)
        {
            if (e is DevCommException)
            {
                return new DevCommExcDetail(e as DevCommException);
            }
            if (e is OperationException)
            {
                return new OperationExcDetail(e as OperationException);
            }

            return new CommServiceFaultDetail(e);
        }
    }
}

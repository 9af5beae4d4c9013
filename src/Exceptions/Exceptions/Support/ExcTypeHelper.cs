/*
 * Maps each ExcTypeEnum value to a localized fix message from StrLocal. A static constructor
 * pushes every defined enum value through that mapping once, so an enum member added without a
 * case fails type initialization instead of failing later on a lookup.
 */
using Melvitia.Exceptions.Resources;
using System;

namespace Melvitia.Exceptions
{
    /// <summary>
    /// Provide related expendable methods for ExcTypeEnum.
    /// </summary>
    public static class ExcTypeHelper
    {
        #region Hard Codes

        static ExcTypeHelper()
        {
            foreach(ExcTypeEnum excType in Enum.GetValues(typeof(ExcTypeEnum)))
            {
                // The returned message is discarded; the call is made only so an unmapped value
                // throws here.
                GetUserMsg(excType);
            }
        }

        #endregion

        /// <summary>
        /// Get the localized msg for <paramref name="excType"/>
        /// </summary>
        /// <param name="excType">The <see cref="ExcTypeEnum"/> to be gotten message.</param>
        /// <returns>The localized message.</returns>
        public static string GetUserMsg(ExcTypeEnum excType)
        {
            switch (excType)
            {
                // Both of these types share the same "not available" message.
                case ExcTypeEnum.DevCommExc_In_SMFaultExc_In_LocalException:
                case ExcTypeEnum.OperationExc_In_SMFaultExc_In_LocalException:
                    return StrLocal.FixNotAvailable;

                case ExcTypeEnum.CommServiceExc_In_SMFaultExc_In_LocalException:
                    return StrLocal.FixExcCS;
                case ExcTypeEnum.Unhandled_SMFaultExc_In_LocalException:
                    return StrLocal.FixExcSMUnhandled;
                case ExcTypeEnum.SMCommExcDetail_In_SMFaultExc_In_LocalException:
                    return StrLocal.FixExcSMComm;
                case ExcTypeEnum.FaultExc_In_LocalException:
                    return StrLocal.FixExcSM;
                case ExcTypeEnum.NotRecogonizedException:
                    return StrLocal.FixExc;
                case ExcTypeEnum.UnknownError:
                    return StrLocal.FixUnknownErrorNull;
                default:
                    // Also reached at runtime for integers cast to ExcTypeEnum that match no
                    // defined member, since the startup check only covers defined values.
                    throw new NotImplementedException(String.Format("{0} not implemented for {1}.{2}", "GetUserMsg", "ExcTypeEnum", excType));

            }
        }
    }
}

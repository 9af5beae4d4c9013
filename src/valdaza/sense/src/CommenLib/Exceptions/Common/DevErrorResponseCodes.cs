/*
 * Turns a numeric error response code from a device into a localized message, using a separate
 * code table for each device type. ToString picks the table from the DevType. If the device type
 * has no table, or the code is not in the chosen table, it returns the code's decimal text
 * instead. The tables are static fields, so their StrLocal texts are read once, when the class is
 * first initialized.
 */
using Melvitia.Types;
using Melvitia.Exceptions.Resources;
using System.Collections.Generic;


namespace Melvitia.Exceptions.Common
{
    public static class DevErrorResponseCodes
    {
        /// <summary>
        /// For example, (188, DevType.Ulogger) gives StrLocal.FixMsgCodeUlogger188, while (188,
        /// DevType.Multilogger) gives FixMsgCode188. (5, DevType.RtLogger) and any code paired with
        /// an unlisted DevType give "5"-style decimal text.
        /// </summary>
        public static string ToString(int code, DevType devType)
        {
            Dictionary<int, string> codes = null;
            switch (devType)
            {
                case DevType.Multilogger:
                    codes = MULTILOGGER_DEV_ERR_RESPONSE_CODE_MSGS;
                    break;
                case DevType.RtLogger:
                    codes = RSLOGGER_DEV_ERR_RESPONSE_CODE_MSGS;
                    break;
                case DevType.Ulogger:
                    codes = ULOGGER_DEV_ERR_RESPONSE_CODE_MSGS;
                    break;
                case DevType.ValdazaSensor:
                    codes = SGXSENSOR_DEV_ERR_RESPONSE_CODE_MSGS;
                    break;
                case DevType.LoraSensor:
                    codes = LORASENSOR_DEV_ERR_RESPONSE_CODE_MSGS;
                    break;
                // Device types without a table return at once, so codes is never null when the
                // lookup below runs.
                default:
                    return code.ToString();
            }

            // A code missing from the table still gets a readable result, its number as text,
            // rather than throwing.
            if (codes.ContainsKey(code))
                return codes[code];
            return code.ToString();
        }

        /// <summary>
        /// Holds 17 codes: 129–132, 135–138, 186–191 and 212–214.
        /// </summary>
        public static readonly Dictionary<int, string> MULTILOGGER_DEV_ERR_RESPONSE_CODE_MSGS = new Dictionary<int, string>
        {
            { 129, StrLocal.FixMsgCode129 },
            { 130, StrLocal.FixMsgCode130 },
            { 131, StrLocal.FixMsgCode131 },
            { 132, StrLocal.FixMsgCode132 },
            { 135, StrLocal.FixMsgCode135 },
            { 136, StrLocal.FixMsgCode136 },
            { 137, StrLocal.FixMsgCode137 },
            { 138, StrLocal.FixMsgCode138 },
            { 186, StrLocal.FixMsgCode186 },
            { 187, StrLocal.FixMsgCode187 },
            { 188, StrLocal.FixMsgCode188 },
            { 189, StrLocal.FixMsgCode189 },
            { 190, StrLocal.FixMsgCode190 },
            { 191, StrLocal.FixMsgCode191 },
            { 212, StrLocal.FixMsgCode212 },
            { 213, StrLocal.FixMsgCode213 },
            { 214, StrLocal.FixMsgCode214 },
        };

        /// <summary>
        /// Its codes are small values, 2–4, unlike the 129-and-up codes used by the other tables.
        /// </summary>
        public static readonly Dictionary<int, string> RSLOGGER_DEV_ERR_RESPONSE_CODE_MSGS = new Dictionary<int, string>
        {
            { 2, StrLocal.RSLoggerErrorResponseCodeStatus2 },
            { 3, StrLocal.RSLoggerErrorResponseCodeStatus3 },
            { 4, StrLocal.RSLoggerErrorResponseCodeStatus4 },
        };

        /// <summary>
        /// Shares most of its texts with the Multilogger table, but leaves out 186, 212 and 213 and
        /// has its own text for 188.
        /// </summary>
        public static readonly Dictionary<int, string> ULOGGER_DEV_ERR_RESPONSE_CODE_MSGS = new Dictionary<int, string>
        {
            { 129, StrLocal.FixMsgCode129 },
            { 130, StrLocal.FixMsgCode130 },
            { 131, StrLocal.FixMsgCode131 },
            { 132, StrLocal.FixMsgCode132 },
            { 135, StrLocal.FixMsgCode135 },
            { 136, StrLocal.FixMsgCode136 },
            { 137, StrLocal.FixMsgCode137 },
            { 138, StrLocal.FixMsgCode138 },
            { 187, StrLocal.FixMsgCode187 },
            { 188, StrLocal.FixMsgCodeUlogger188 },
            { 189, StrLocal.FixMsgCode189 },
            { 190, StrLocal.FixMsgCode190 },
            { 191, StrLocal.FixMsgCode191 },
            { 214, StrLocal.FixMsgCode214 },
        };

        /// <summary>
        /// Covers only the base codes 129–132 and 135–138. It has the same content as the LoRa
        /// sensor table.
        /// </summary>
        public static readonly Dictionary<int, string> SGXSENSOR_DEV_ERR_RESPONSE_CODE_MSGS = new Dictionary<int, string>
        {
            { 129, StrLocal.FixMsgCode129 },
            { 130, StrLocal.FixMsgCode130 },
            { 131, StrLocal.FixMsgCode131 },
            { 132, StrLocal.FixMsgCode132 },
            { 135, StrLocal.FixMsgCode135 },
            { 136, StrLocal.FixMsgCode136 },
            { 137, StrLocal.FixMsgCode137 },
            { 138, StrLocal.FixMsgCode138 },
        };

        public static readonly Dictionary<int, string> LORASENSOR_DEV_ERR_RESPONSE_CODE_MSGS = new Dictionary<int, string>
        {
            { 129, StrLocal.FixMsgCode129 },
            { 130, StrLocal.FixMsgCode130 },
            { 131, StrLocal.FixMsgCode131 },
            { 132, StrLocal.FixMsgCode132 },
            { 135, StrLocal.FixMsgCode135 },
            { 136, StrLocal.FixMsgCode136 },
            { 137, StrLocal.FixMsgCode137 },
            { 138, StrLocal.FixMsgCode138 },
        };
    }
}

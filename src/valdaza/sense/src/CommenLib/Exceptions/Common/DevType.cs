/*
 * Lists device kinds, such as the one that sent an error response.
 */
namespace Melvitia.Types
{
    public enum DevType
    {
        /// <summary>
        /// An unset DevType defaults to Invalid; later members count up from 1.
        /// </summary>
        Invalid = 0,
        Multilogger,
        RtLogger,
        Ulogger,
        ValdazaSensor,
        LoraSensor
    }
}

using log4net;

namespace Common
{
    /// <summary>
    /// The library's log4net logger; the calling program configures log4net.
    /// </summary>
    public static class Logger
    {
        public static ILog Instance { get; } = LogManager.GetLogger(typeof(Logger));
    }
}

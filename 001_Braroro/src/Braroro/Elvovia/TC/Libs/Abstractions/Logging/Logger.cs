using System;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Braroro.Elvovia.TC.Libs.Abstractions.Logging
{
    /// <summary>
    /// The service's log; writes to the host's logging once the chassis has handed it over.
    /// </summary>
    public static class Logger
    {
        private static ILogger logger = NullLogger.Instance;

        /// <summary>
        /// Sends the log to the given factory's loggers.
        /// </summary>
        public static void Use(ILoggerFactory loggerFactory)
        {
            logger = loggerFactory.CreateLogger("Braroro");
        }

        /// <summary>
        /// Logs an information message.
        /// </summary>
        public static void Info(string message) => logger.LogInformation("{Message}", message);

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void Warn(string message) => logger.LogWarning("{Message}", message);

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void Error(string message) => logger.LogError("{Message}", message);

        /// <summary>
        /// Logs an error with the exception that caused it.
        /// </summary>
        public static void Error(Exception exception, string message) => logger.LogError(exception, "{Message}", message);
    }
}

/*
 * Creates typed loggers that all share one static LoggerFactory.
 */
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;

namespace ESelf.Models
{
    public static class LoggerHelper
    {
        private static readonly LoggerFactory s_factory = new LoggerFactory();

        public static ILogger<T> PrepareLogger<T>() where T : class => new Logger<T>(s_factory);
    }
}

/*
 * Writes an exception to the global Serilog logger as an error. It records the source and method
 * as structured properties.
 */
using System;
using Serilog;

namespace Jalrono.Common.Logging
{
    public static class SerilogLogging
    {
        public static void LogException(string source, string method, Exception ex)
        {
            Log.Error(ex, "{Source} {Method} failed", source, method);
        }
    }
}

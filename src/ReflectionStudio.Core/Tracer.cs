/*
 * Traces an error as the message, a newline, then the exception's ToString text.
 */
using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Helpers
{
    public static class Tracer
    {
        public static void Error(string message, Exception ex)
        {
            Trace.TraceError(message + Environment.NewLine + ex);
        }
    }
}

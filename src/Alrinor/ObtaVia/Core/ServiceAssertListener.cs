/*
 * Replaces the default reaction to a failed Debug or Trace assertion. The message, the detail and
 * a stack trace with file and line data are packed into an exception, which is passed to
 * DumpHelper.DomainUnhandledException, and the process then exits with code 1. Both Fail overloads
 * end in the two-argument one.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Assert is handled as fatal error - so the service will exit
    /// </summary>
    public class ServiceAssertListener : DefaultTraceListener
    {
        public ServiceAssertListener()
        {
            Name = "ServiceAssertListener";
        }

        public override void Fail(string message)
        {
            Fail(message, null);
        }

        public override void Fail(string message, string detailMessage)
        {
            var stackTrace = new StackTrace(true);
            // Starting at frame 0 keeps this Fail method itself at the top of the trace.
            var startFrameIndex = 0;

            string assertStackTraceString;
            try
            {
                assertStackTraceString = StackTraceToString(stackTrace, startFrameIndex, stackTrace.FrameCount - 1);
            }
            catch
            {
                // Formatting must not block the exit path, so any failure here leaves the trace
                // empty.
                assertStackTraceString = "";
            }

            Alrinor.Common.IO.DumpHelper.DomainUnhandledException(null,
                new UnhandledExceptionEventArgs(new Exception(string.Format("Assert, check dump file. {0}{1}{2}", message, detailMessage, assertStackTraceString)), false));        

            Environment.Exit(1);
        }

        /// <summary>
        /// Each frame becomes a line such as "at Type.Method(Int32 count)  file(42)"; a method
        /// without a reflected type shows "&lt;module&gt;" as its type name.
        /// </summary>
        private string StackTraceToString(StackTrace trace, int startFrameIndex, int endFrameIndex)
        {
            var result = new StringBuilder(512);

            for (var i = startFrameIndex; i <= endFrameIndex; i++)
            {
                var sf = trace.GetFrame(i);
                var mi = sf.GetMethod();

                result.Append("\r\n    at ");
                if (mi.ReflectedType != null)
                {
                    result.Append(mi.ReflectedType.Name);
                }
                else
                {
                    result.Append("<module>");
                }
                result.Append(".");
                result.Append(mi.Name);
                result.Append("(");

                var parameters = mi.GetParameters();
                for (var j = 0; j < parameters.Length; j++)
                {
                    var pi = parameters[j];

                    if (j > 0) result.Append(", ");
                    result.Append(pi.ParameterType.Name);
                    result.Append(" ");
                    result.Append(pi.Name);
                }

                result.Append(")  ");

                var file = sf.GetFileName();
                var line = sf.GetFileLineNumber();

                // Without symbol data the file name is null and nothing is appended, and a line
                // number of 0 is left out, so such a frame ends after the parameter list.
                result.Append(file);

                if (line > 0)
                {
                    result.Append("(");
                    result.Append(line.ToString(CultureInfo.InvariantCulture));
                    result.Append(")");
                }
            }

            result.Append(Environment.NewLine);

            return result.ToString();
        }

    }
}

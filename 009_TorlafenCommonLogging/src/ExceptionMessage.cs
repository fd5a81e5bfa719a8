/*
 * Formats an exception and every nested inner exception into one text block under a description
 * line. Instances come from Handled, which takes a caller-given description, or Fatal, which uses
 * a fixed one.
 */
using System;

namespace Torlafen.Common.Logging
{
	public class ExceptionMessage : IMessage
	{
		private ExceptionMessage()
		{ }

		public Exception Exception { get; private set; }
		public string ExceptionDescription { get; private set; }

		public string GetMessage()
		{
			return "Exception Encountered : " + ExceptionDescription + Environment.NewLine + GetExceptionString(Exception);
		}

		public static ExceptionMessage Handled(Exception ex, string description)
		{
			return new ExceptionMessage() { Exception = ex, ExceptionDescription = description };
		}

		public static ExceptionMessage Fatal(Exception ex)
		{
			return new ExceptionMessage() { Exception = ex, ExceptionDescription = "Unrecoverable Exception Occurred" };
		}

        private static string GetExceptionString(Exception ex)
        {
            return GetStackTraceString(ex, 0) ?? "";
        }

        /// <summary>
        /// Recurses through InnerException chains, raising the level each step. An exception with
        /// one inner exception yields a "Level 0" block followed by a "Level 1" block. The
        /// exception passed in must not be null.
        /// </summary>
        private static string GetStackTraceString(Exception ex, int level)
        {
            var outputStr = $"StackTrace Level {level} : {ex.GetType().FullName} : {ex.Message} {Environment.NewLine}{ex.StackTrace}";
            if (ex.InnerException != null)
            {
                outputStr += Environment.NewLine + GetStackTraceString(ex.InnerException, level + 1);
            }

            return outputStr;
        }
    }
}

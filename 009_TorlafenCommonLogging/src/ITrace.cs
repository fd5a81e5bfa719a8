/*
 * Logging contract with a Critical, Error, Warning, Info and Verbose writer, each taking a plain
 * string or an IMessage. Output goes to whatever TraceSource has been associated.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    public interface ITrace
    {
        TraceSource TraceSource { get; }
        /// <summary>
        /// Sets the TraceSource that later writes go to.
        /// </summary>
        void AssociateSource(TraceSource source);
        #region Critical
        void Critical(string message);
        void Critical(IMessage message);
        #endregion Critical

        #region Error
        void Error(string message);
        void Error(IMessage message);
        #endregion Error

        #region Warning
        void Warning(string message);
        void Warning(IMessage message);
        #endregion Warning

        #region Info
        void Info(string message);
        void Info(IMessage message);
        #endregion Info

        #region Verbose
        void Verbose(string message);
        void Verbose(IMessage message);
        #endregion Verbose
    }
}

/*
 * Opens a URL with the shell's default handler and logs the outcome without throwing on a null
 * result.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Application.ViewModel
{
   public static class WebLauncher
    {
        public static void OpenUrl(Uri Url, ITrace Trace)
        {
            Trace.Info("Browsing to web location. [Url: " + Url.AbsoluteUri + "]");
            // Process.Start may return null when the shell hands the URL to an already running
            // browser, so the warning can appear even when the page opened.
            if (Process.Start(Url.AbsoluteUri) is null)
            {
                Trace.Warning("Could not launch web location. [Url: " + Url.AbsoluteUri + "]");
            }
            else
            {
                Trace.Info("Web location launched successfully. [Url: " + Url.AbsoluteUri + "]");
            }
        }
    }
}

/*
 * Adapts FFImageLoading's IMiniLogger interface to the app's Logger, passing debug and error
 * messages, with or without an exception, through unchanged.
 */
using de.bravavex.vellania.dd.BaseComponents;
using FFImageLoading.Helpers;
using System;

namespace DorfFunkShared
{
    public class ImageServiceLogger : IMiniLogger
    {
        public void Debug(string message)
        {
            Logger.Debug(message);
        }

        public void Error(string errorMessage)
        {
            Logger.Error(errorMessage);
        }

        public void Error(string errorMessage, Exception ex)
        {
            Logger.Error(errorMessage, ex);
        }
    }
}

using System;

namespace DorfFunkShared.Shared.Util
{
    /// <summary>
    /// Runs a computation and gives a fallback value in place of any exception it throws.
    /// </summary>
    public static class DefaultValueOnExceptionHelper
    {
        public static T Process<T>(Func<T> computation, T defaultValue)
        {
            try
            {
                return computation();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}

using System;

namespace DorfFunkShared.Shared.Util
{
    /// <summary>
    /// Runs a function and gives a default value instead when it throws.
    /// </summary>
    public static class DefaultValueOnExceptionHelper
    {
        public static T Process<T>(Func<T> function, T defaultValue)
        {
            try
            {
                return function();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}

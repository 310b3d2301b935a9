/*
 * Declares a singleton service with only a private constructor and a lazily created Instance; it
 * has no other members, and its Obsolete attribute makes the compiler warn wherever it is
 * referenced.
 */
using System;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared.Service.Model;

namespace DorfFunkShared.Services
{
    /// <summary>
    /// Used to retrieve NewsItems from the repository.
    /// </summary>
    [Obsolete("Is this service still used?")]
    public class NewsItemService
    {
        // Singleton
        private static NewsItemService _instance;
        public static NewsItemService Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards.
                if (_instance == null)
                {
                    _instance = new NewsItemService();
                }
                return _instance;
            }
        }

        private NewsItemService()
        {
        }
    }
}

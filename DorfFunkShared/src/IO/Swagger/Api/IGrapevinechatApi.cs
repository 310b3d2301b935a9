/*
 * Declares one call that takes no arguments and returns a list of ClientChat, in plain,
 * ApiResponse-wrapped and asynchronous forms. Single chats are read by id through
 * ICommunicationchatApi.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The chats of the signed-in person.
    /// </summary>
    public interface IGrapevinechatApi : IApiAccessor
    {
        List<ClientChat> GetOwnChatsUsingGET();

        ApiResponse<List<ClientChat>> GetOwnChatsUsingGETWithHttpInfo();

        Task<List<ClientChat>> GetOwnChatsUsingGETAsync();

        Task<ApiResponse<List<ClientChat>>> GetOwnChatsUsingGETAsyncWithHttpInfo();

    }
}

using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorfFunkShared.Shared.Service.Model
{
    /// <summary>
    /// Serialized as the string values OPEN and DONE instead of numbers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TradingStatusEnum
    {
        /// <summary>
        /// Enum OPEN for value: OPEN
        /// </summary>
        [EnumMember(Value = "OPEN")]
        OPEN = 1,

        /// <summary>
        /// Enum DONE for value: DONE
        /// </summary>
        [EnumMember(Value = "DONE")]
        DONE = 2
    }
}

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace DorfFunkShared.Shared.Service.Model
{
    /// <summary>
    /// Serialized by name through StringEnumConverter using the EnumMember values, such as
    /// COMPUTER_AND_IT, not the numbers; renaming a member without keeping its EnumMember value
    /// changes what is sent and what can be read back. Numbers start at 1.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TradingCategoryEnum
    {
        /// <summary>
        /// Enum GENERAL for value: GENERAL
        /// </summary>
        [EnumMember(Value = "GENERAL")]
        GENERAL = 1,

        /// <summary>
        /// Enum COMPUTERANDIT for value: COMPUTER_AND_IT
        /// </summary>
        [EnumMember(Value = "COMPUTER_AND_IT")]
        COMPUTERANDIT = 2,

        /// <summary>
        /// Enum FOODANDDRINKS for value: FOOD_AND_DRINKS
        /// </summary>
        [EnumMember(Value = "FOOD_AND_DRINKS")]
        FOODANDDRINKS = 3,

        /// <summary>
        /// Enum SERVICE for value: SERVICE
        /// </summary>
        [EnumMember(Value = "SERVICE")]
        SERVICE = 4,

        /// <summary>
        /// Enum TOOLS for value: TOOLS
        /// </summary>
        [EnumMember(Value = "TOOLS")]
        TOOLS = 5,

        /// <summary>
        /// Enum CARRIDE for value: CAR_RIDE
        /// </summary>
        [EnumMember(Value = "CAR_RIDE")]
        CARRIDE = 6
    }

}

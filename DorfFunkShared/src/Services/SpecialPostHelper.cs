/*
 * Reads and builds the custom attribute dictionary that stores a special post's helper type under
 * the key "dorfHelferType", and maps request and offer to German display labels. The enum writer
 * stores lowercase names and the reader parses names case-insensitively, so the values it writes
 * parse back to the same enum member.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services
{
    public static class SpecialPostHelper
    {
        public static ClientSpecialPost.DorfHelferTypeEnum? GetDorfHelferTypeEnumValue(Dictionary<string, object> CustomAttributes)
        {
            object dorfHelferTypeValue = null;

            try
            {
                // A missing key leaves the value null and gives a null result. A null dictionary,
                // a non-string value or an unknown name throws inside the try. That failure is
                // logged and also gives null.
                CustomAttributes.TryGetValue("dorfHelferType", out dorfHelferTypeValue);

                return dorfHelferTypeValue != null ? (ClientSpecialPost.DorfHelferTypeEnum)Enum.Parse(typeof(ClientSpecialPost.DorfHelferTypeEnum), dorfHelferTypeValue as string, true) : (ClientSpecialPost.DorfHelferTypeEnum?)null;
            }
            catch (Exception exception)
            {
                Logger.Error("Could not get dorfHelferType: " + exception.Message, exception);
            }
            return null;
        }

        public static Dictionary<string, object> GetDorfHelferAttributesFromEnum(ClientSpecialPost.DorfHelferTypeEnum dorfHelferTypeEnum)
        {
            // The enum name is lowercased, so REQUEST becomes "request", which matches the ids in
            // GetDorfHelferTypes.
            return new Dictionary<string, object>
            {
                {"dorfHelferType", dorfHelferTypeEnum.ToString().ToLower()}
            };
        }

        public static Dictionary<string, object> GetDorfHelferAttributesFromString(string dorfHelferType)
        {
            // The string is stored as given, without lowercasing or validation.
            return new Dictionary<string, object>
            {
                {"dorfHelferType", dorfHelferType }
            };
        }


        public static string GetDorfHelferTypeDisplayNameFromEnum(ClientSpecialPost.DorfHelferTypeEnum? dorfHelferTypeEnum)
        {
            // A null argument or any other member matches neither branch and gets the empty
            // string.
            if (dorfHelferTypeEnum.Equals(ClientSpecialPost.DorfHelferTypeEnum.REQUEST))
            {
                return "Brauch ich";
            }
            else if (dorfHelferTypeEnum.Equals(ClientSpecialPost.DorfHelferTypeEnum.OFFER))
            {
                return "Mach ich";
            }

            return "";
        }

        public static string GetDorfHelferTypeDisplayNameFromString(string dorfHelferType)
        {
            // Comparison is exact and case-sensitive, so "Request" gets the empty string, and a
            // null argument throws.
            if (dorfHelferType.Equals("request"))
            {
                return "Brauch ich";
            }
            else if (dorfHelferType.Equals("offer"))
            {
                return "Mach ich";
            }

            return "";
        }

        /// <summary>
        /// Each call builds a new list, so callers may change it without affecting later calls.
        /// </summary>
        public static List<DorfHelferType> GetDorfHelferTypes()
        {
            return new List<DorfHelferType>
            {
                new DorfHelferType() { Id = "request", DisplayName = "Brauch ich" },
                new DorfHelferType() { Id = "offer", DisplayName = "Mach ich" }
            };
        }
    }

    /// <summary>
    /// Id is the lowercase attribute value and DisplayName is its label.
    /// </summary>
    public class DorfHelferType
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}

using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model {
		/// <summary>
		/// Values are set explicitly, and with no converter attribute Newtonsoft writes them as
		/// numbers, so renumbering changes the serialized data.
		/// </summary>
		public enum GrapevinePostSortType { 
			
		/// <summary>
		/// Enum LAST_ACTIVITY
		/// </summary>
		LAST_ACTIVITY = 0,
		
		/// <summary>
		/// Enum CREATED
		/// </summary>
		CREATED = 1,
		
		/// <summary>
		/// Enum HAPPENING_START
		/// </summary>
		HAPPENING_START = 2
		
		}

}

using System;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Api;
using IO.Swagger.Model;
using System.Dynamic;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{ 
        /// <summary>
        /// Different sizes of Media Items
        /// </summary>
        /// <value>Different sizes of Media Items</value>
        public enum MediaItemSize
        {
            /// <summary>
            /// Enum THUMBNAIL for THUMBNAIL
            /// </summary>
		THUMBNAIL = 0,
            /// <summary>
            /// Enum XS for XS
            /// </summary>
		XS = 1,
            /// <summary>
            /// Enum S for S
            /// </summary>
		S = 2,
            /// <summary>
            /// Enum M for M
            /// </summary>
		M = 3,
            /// <summary>
            /// Enum L for L
            /// </summary>
		L = 4,
            /// <summary>
            /// Enum XL for XL
            /// </summary>
		XL = 5,
            /// <summary>
            /// Enum Original for Original
            /// </summary>
		Original = 6,
            // The app's code names the sizes by the words it uses for the place an image is shown
            // in; each stands for one of the sizes above.
            Thumb = THUMBNAIL, SmallThumbnail = THUMBNAIL, SUPERTINY = THUMBNAIL,
            Tiny = XS, COMPACT = XS,
            Small = S, small = S,
            Medium = M, MEDIUM = M, medium = M, unspecified = M,
            Large = L, Big = L, Gallery = L,
            Maximum = XL
	}
}

/*
 * Maps a media item from a binding to an image URL of the smallest size, using MediaUtil. The
 * binding's ConverterParameter serves as the fallback value. Both supported item types are
 * handled, and any other type throws.
 */
using System;
using System.Globalization;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.PlatformComponents.Service.Common.Model;
using IO.Swagger.Model;
using Xamarin.Forms;
using MediaItem = IO.Swagger.Model.MediaItem;

namespace DorfFunkShared.Shared.UI.ValueConverter
{
    public sealed class MediaItemToSourceConverter : IValueConverter
    {

        /// <summary>
        /// Every conversion asks for this single size.
        /// </summary>
        private const MediaItemSize Size = MediaItemSize.SUPERTINY;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is returned when the value is null and also when MediaUtil finds no
            // URL.
            object defaultValue = parameter;
            if (value == null)
            {
                return defaultValue;
            }

            if (value is MediaItemModel mediaItemModel)
            {
                // A null URL falls back to the parameter instead of leaving the image source
                // empty.
                return MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mediaItemModel, Size) ?? defaultValue;
            }
            else if (value is MediaItem mediaItemIOS)
            {
                // The Swagger model goes through the MediaUtil overload that takes an extra
                // argument, passed here as false.
                return MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mediaItemIOS, Size, false) ?? defaultValue;
            }
            else
            {
                // An unsupported type throws instead of falling back, even when a parameter is
                // given.
                throw new ArgumentException("Unhandled type for value. Only MediaItemModel and MediaItem are allowed", nameof(value));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotImplementedException();
        }
    }
}

/*
 * Immutable value holder for one media item: an id handed to the base class plus eight source
 * strings, one default and seven size variants from thumbnail to original. Every value is set once
 * in the constructor and exposed through get-only properties. Equality and hashing both cover the
 * id and all eight strings, so two instances built from the same values compare equal and hash
 * alike, which lets them serve as dictionary keys or set members.
 */
using System;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Common.Model
{
    public sealed class MediaItemModel : IdentifiableBase, IEquatable<MediaItemModel>
    {
        public string DefaultSource { get; }

        public string ThumbnailSource { get; }

        public string ExtraSmallSource { get; }

        public string SmallSource { get; }

        public string MediumSource { get; }

        public string LargeSource { get; }

        public string ExtraLargeSource { get; }

        public string OriginalSource { get; }

        public MediaItemModel(string id, string thumbnailSource, string extraSmallSource, string smallSource,
            string mediumSource, string largeSource, string extraLargeSource, string originalSource,
            string defaultSource = null) : base(id)
        {
            // Only defaultSource goes through this check, and it is also the only optional
            // parameter; the seven size-specific sources are stored exactly as passed, with no
            // check here.
            Check.ArgumentIsNullOrNotEmpty(defaultSource, "defaultSource");
            DefaultSource = defaultSource;
            ThumbnailSource = thumbnailSource;
            ExtraSmallSource = extraSmallSource;
            SmallSource = smallSource;
            MediumSource = mediumSource;
            LargeSource = largeSource;
            ExtraLargeSource = extraLargeSource;
            OriginalSource = originalSource;
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or for an object of any other type, so
            // the typed overload returns false in both cases; because the class is sealed, no
            // subclass instance can reach this comparison.
            return Equals(obj as MediaItemModel);
        }

        public bool Equals(MediaItemModel other)
        {
            // The source strings are compared with ==, which for string compares contents rather
            // than references.
            return other != null && Id == other.Id && DefaultSource == other.DefaultSource &&
                   ThumbnailSource == other.ThumbnailSource && ExtraSmallSource == other.ExtraSmallSource &&
                   SmallSource == other.SmallSource && MediumSource == other.MediumSource &&
                   LargeSource == other.LargeSource && ExtraLargeSource == other.ExtraLargeSource &&
                   OriginalSource == other.OriginalSource;
        }

        public override int GetHashCode()
        {
            // Starts at 41 and folds in each non-null field as hash * 59 + fieldHash in a fixed
            // order, skipping null fields. With only Id set and Id hashing to 7, the result is 41
            // * 59 + 7 = 2426.
            var hashCode = 41;
            if (Id != null)
            {
                hashCode = hashCode * 59 + Id.GetHashCode();
            }

            if (DefaultSource != null)
            {
                hashCode = hashCode * 59 + DefaultSource.GetHashCode();
            }

            if (ThumbnailSource != null)
            {
                hashCode = hashCode * 59 + ThumbnailSource.GetHashCode();
            }

            if (ExtraSmallSource != null)
            {
                hashCode = hashCode * 59 + ExtraSmallSource.GetHashCode();
            }

            if (SmallSource != null)
            {
                hashCode = hashCode * 59 + SmallSource.GetHashCode();
            }

            if (MediumSource != null)
            {
                hashCode = hashCode * 59 + MediumSource.GetHashCode();
            }

            if (LargeSource != null)
            {
                hashCode = hashCode * 59 + LargeSource.GetHashCode();
            }

            if (ExtraLargeSource != null)
            {
                hashCode = hashCode * 59 + ExtraLargeSource.GetHashCode();
            }

            if (OriginalSource != null)
            {
                hashCode = hashCode * 59 + OriginalSource.GetHashCode();
            }

            return hashCode;
        }
    }
}

// Stand-in for FFImageLoading.Transformations: a transformation turns the decoded bitmap into
// the one shown; decoding is the renderer's part, which calls Transform.
using Android.Graphics;
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public abstract class TransformationBase : ITransformation
    {
        public abstract string Key { get; }

        public Bitmap Transform(Bitmap source, string path, ImageSource imageSource, bool isPlaceholder)
        {
            return Transform(source, path, imageSource, isPlaceholder, Key);
        }

        protected virtual Bitmap Transform(Bitmap sourceBitmap, string path, ImageSource source, bool isPlaceholder, string key)
        {
            return sourceBitmap;
        }
    }
}

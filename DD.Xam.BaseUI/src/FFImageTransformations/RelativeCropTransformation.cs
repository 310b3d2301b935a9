/*
 * Crops an Android bitmap in the FFImageLoading pipeline to a region given as fractions of the
 * source size. The constructors fill unset fractions with a full-size, zero-offset crop, and Key
 * encodes all four fractions so differently cropped results are cached apart. Transform passes the
 * bitmap to the static ToCropped, which shifts the region back inside the source and draws it into
 * a new bitmap through a translated shader.
 */
using Android.Graphics;
using FFImageLoading.Transformations;
using FFImageLoading.Work;

namespace RENLAVO.Xam.BaseUI.FFImageTransformations
{
    public class RelativeCropTransformation : TransformationBase, IRelativeCropTransformation
    {
        public RelativeCropTransformation() : this(1d, 1d, 0d, 0d)
        {
        }

        /// <summary>
        /// Null arguments fall back to the whole image: width and height 1, offsets 0.
        /// </summary>
        public RelativeCropTransformation(double? relativeWidth, double? relativeHeight, double? relativeOffsetX, double? relativeOffsetY)
        {
            RelativeWidth = relativeWidth ?? 1d;
            RelativeHeight = relativeHeight ?? 1d;
            RelativeOffsetX = relativeOffsetX ?? 0d;
            RelativeOffsetY = relativeOffsetY ?? 0d;
        }

        /// <summary>
        /// Every fraction is part of the key, so only instances with equal values share cached
        /// output.
        /// </summary>
        public override string Key
        {
            get
            {
                return string.Format("RelativeCropTransformation,relativeWidth={0},relativeHeight={1},relativeOffsetX={2},relativeOffsetY={3}",
                    RelativeWidth,
                    RelativeHeight,
                    RelativeOffsetX,
                    RelativeOffsetY
                );
            }
        }

        public double RelativeWidth
        {
            get;
            set;
        }

        public double RelativeHeight
        {
            get;
            set;
        }

        public double RelativeOffsetX
        {
            get;
            set;
        }		

        public double RelativeOffsetY
        {
            get;
            set;
        }

        protected override Bitmap Transform(Bitmap sourceBitmap, string path, ImageSource source, bool isPlaceholder, string key)
        {
            return ToCropped(sourceBitmap,
                RelativeOffsetX,
				RelativeOffsetY,
				RelativeWidth,
				RelativeHeight);
        }

        /// <summary>
        /// Fractions scale the source size. For a 1000×800 source with width and height 0.5 and
        /// offsets 0.8 and 0.1, the crop is 500×400 and the origin is (800, 80); since 800+500
        /// exceeds 1000, X moves back to 500, while Y stays at 80. The source is only read, and the
        /// caller gets a new bitmap.
        /// </summary>
        public static Bitmap ToCropped(Bitmap source, double relativeOffsetX, double relativeOffsetY, double relativeWidth, double relativeHeight)
        {
            var nativeImage = source;

            double sourceNativeWidth = nativeImage.Width;
            double sourceNativeHeight = nativeImage.Height;

            double nativeWidthToCrop = (sourceNativeWidth * relativeWidth);
            double nativeHeightToCrop = (sourceNativeHeight * relativeHeight);

            double nativeOriginX = (relativeOffsetX * sourceNativeWidth);
            double nativeOriginY = (relativeOffsetY * sourceNativeHeight);

            float translationX = (float)nativeOriginX;
            float translationY = (float)nativeOriginY;

            if (translationX < 0)
            {
                translationX = 0;
            }

            if (translationY < 0)
            {
                translationY = 0;
            }

            // Moves the region left or up so it ends at the source edge; if the crop is wider or
            // taller than the source this makes the origin negative, and the clamp shader then
            // repeats the edge pixels.
            if (translationX + nativeWidthToCrop > sourceNativeWidth)
            {
                translationX = (float)(sourceNativeWidth - nativeWidthToCrop);
            }

            if (translationY + nativeHeightToCrop > sourceNativeHeight)
            {
                translationY = (float)(sourceNativeHeight - nativeHeightToCrop);
            }

            // The rectangle starts at 0,0 in the output, and the shader's translation, not the
            // rectangle, picks which part of the source is drawn; the sizes are truncated to whole
            // pixels.
            var rect = new RectF(0, 0, (int)nativeWidthToCrop, (int)nativeHeightToCrop);

            // If the source reports no config, the output uses ARGB_8888.
            var config = nativeImage.GetConfig();
            if (config == null)
            {
                config = Bitmap.Config.Argb8888;
            }

            // The output bitmap is created outside the using blocks, so only the drawing helpers
            // are disposed and the returned bitmap lives on.
            var output = Bitmap.CreateBitmap((int)nativeWidthToCrop, (int)nativeHeightToCrop, config);
            using (var canvas = new Canvas(output))
            using (var paint = new Paint())
            using (var shader = new BitmapShader(source, Shader.TileMode.Clamp, Shader.TileMode.Clamp))
            using (var matrix = new Matrix())
            {
                // Moving the shader by the negative origin maps source pixel (500, 80) from the
                // example to output pixel (0, 0); with a zero origin the matrix stays the
                // identity.
                if (translationX != 0 || translationY != 0)
                {
                    matrix.SetTranslate(-translationX, -translationY);
                    shader.SetLocalMatrix(matrix);
                }
                paint.SetShader(shader);
                // Antialiasing is off, so the axis-aligned rectangle copies pixels without blended
                // edges.
                paint.AntiAlias = false;

                canvas.DrawRect(rect, paint);

                return output;
            }
        }
    }
}

// Stand-in for Android.Graphics: bitmaps know their size and config; drawing is the renderer's
// part and does nothing here. BitmapFactory decodes and Bitmap.Compress encodes image files for
// real, through SkiaSharp.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public static partial class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            return File.Exists(pathName) ? DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length, opts) : null;
        }

        /// <summary>
        /// Fills OutWidth and OutHeight; with InJustDecodeBounds returns null, else the image
        /// shrunk by InSampleSize on each side. Null when the data is no image.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using (var codec = SKCodec.Create(new MemoryStream(data, offset, length)))
            {
                if (codec == null)
                {
                    return null;
                }

                // opts must not be null here, unlike Android, where a null Options decodes with
                // defaults.
                opts.OutWidth = codec.Info.Width;
                opts.OutHeight = codec.Info.Height;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }

                var decoded = SKBitmap.Decode(codec);
                // Any sample of 2 or more divides each side by exactly that number, so 3 turns
                // 900×600 into 300×200. Android rounds InSampleSize down to a power of two.
                var sample = System.Math.Max(1, opts.InSampleSize);
                if (sample > 1)
                {
                    var scaled = decoded.Resize(new SKImageInfo(decoded.Width / sample, decoded.Height / sample), new SKSamplingOptions(SKFilterMode.Linear));
                    decoded.Dispose();
                    decoded = scaled;
                }

                return new Bitmap(decoded);
            }
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);

            internal CompressFormat(SKEncodedImageFormat format)
            {
                Format = format;
            }

            internal SKEncodedImageFormat Format { get; }
        }

        private SKBitmap pixels;

        internal Bitmap(SKBitmap pixels) : this(pixels.Width, pixels.Height, Config.Argb8888)
        {
            this.pixels = pixels;
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // A bitmap made by CreateBitmap carries no pixels, so this returns false and writes
            // nothing, while Android would encode its blank pixels.
            if (pixels == null)
            {
                return false;
            }

            using (var data = pixels.Encode(format.Format, quality))
            {
                data.SaveTo(stream);
            }

            return true;
        }

        public void Recycle()
        {
            pixels?.Dispose();
            pixels = null;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
        }

        private readonly Config _config;

        public Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            _config = config;
        }

        public int Width { get; }
        public int Height { get; }

        public Config GetConfig() => _config;

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; }
        public float Top { get; }
        public float Right { get; }
        public float Bottom { get; }
    }

    public class Matrix : Java.Lang.Object
    {
        public float TranslateX { get; private set; }
        public float TranslateY { get; private set; }

        public void SetTranslate(float dx, float dy)
        {
            TranslateX = dx;
            TranslateY = dy;
        }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Mirror, Repeat }

        public Matrix LocalMatrix { get; private set; }

        public void SetLocalMatrix(Matrix localM) => LocalMatrix = localM;
    }

    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }
        public Shader Shader { get; private set; }

        public Shader SetShader(Shader shader) => Shader = shader;
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawRect(RectF rect, Paint paint)
        {
        }
    }
}

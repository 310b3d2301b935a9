// Stand-in for Android.Graphics: bitmaps know their size and config; drawing is the renderer's
// part and does nothing here.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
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

// Stand-in for FFImageLoading.Transformations.CircleTransformation: crops the shown image to a
// circle. The cropping is drawing, the renderer's part; here the transformation keeps its
// settings and its cache key, and passes the bitmap on unchanged.
namespace FFImageLoading.Transformations
{
    public class CircleTransformation : TransformationBase
    {
        public CircleTransformation() : this(0d, null)
        {
        }

        public CircleTransformation(double borderSize, string borderHexColor)
        {
            BorderSize = borderSize;
            BorderHexColor = borderHexColor;
        }

        public double BorderSize { get; set; }

        public string BorderHexColor { get; set; }

        public override string Key => string.Format("CircleTransformation,borderSize={0},borderHexColor={1}", BorderSize, BorderHexColor);
    }
}

// Stand-in for FFImageLoading.Transformations.RoundedTransformation: crops the shown image to the
// width:height ratio and rounds its corners by the radius. The cropping is drawing, the
// renderer's part; here the transformation keeps its settings and its cache key, and passes the
// bitmap on unchanged.
namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : TransformationBase
    {
        public RoundedTransformation(double radius, double cropWidthRatio, double cropHeightRatio)
        {
            Radius = radius;
            CropWidthRatio = cropWidthRatio;
            CropHeightRatio = cropHeightRatio;
        }

        public double Radius { get; set; }

        public double CropWidthRatio { get; set; }

        public double CropHeightRatio { get; set; }

        public override string Key => string.Format("RoundedTransformation,radius={0},cropWidthRatio={1},cropHeightRatio={2}", Radius, CropWidthRatio, CropHeightRatio);
    }
}

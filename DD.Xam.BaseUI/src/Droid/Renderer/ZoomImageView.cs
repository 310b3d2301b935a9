/*
 * Provides pinch, pan and double-tap zooming for an image loaded with FFImageLoading.
 * ZoomImageView draws through one Matrix that every gesture post-multiplies and then assigns to
 * ImageMatrix. Once the image loads, SetImage records the drawable size and installs touch
 * handling; each SetFrame resets the matrix to fit the image and turns the element's factors into
 * absolute min and max scales. Touches go to the gesture detector first, where a double tap
 * toggles between those scales; otherwise two fingers scale around the view center and one finger
 * pans, with Cutting clamping the translation after each change.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Transitions;
using Android.Util;
using Android.Views;
using Android.Widget;

using RENLAVO.Xam.BaseUI;

using de.bravavex.vellania.dd.BaseComponents;

using FFImageLoading;
using FFImageLoading.Work;

using Xamarin.Essentials;

namespace RENLAVO.Xam.BaseUI.Droid.Renderer
{
    public static class ZoomImageHelper
    {
        /// <summary>
        /// Euclidean distance; the arguments are both x values, then both y values, so (0, 3, 0, 4)
        /// gives 5.
        /// </summary>
        public static float GetDistance(float x0, float x1, float y0, float y1)
        {
            float dx = x0 - x1;
            float dy = y0 - y1;

            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Length of the view diagonal, used to normalize pinch distances; 600 by 800 gives 1000.
        /// </summary>
        public static float GetDispDistance(int width, int height)
        {
            return (float)Math.Sqrt(width * width + height * height);
        }

        /// <summary>
        /// Refreshes the shared buffer from the matrix and reads one of its nine entries; with a
        /// null matrix, the buffer's previous contents are returned.
        /// </summary>
        public static float GetMatrixValue(Matrix matrix, float[] matrixValues, int whichValue)
        {
            if (matrix != null)
            {
                matrix.GetValues(matrixValues);
            }

            return matrixValues[whichValue];
        }
    }

    public class ZoomImageView : ImageView, View.IOnTouchListener
    {
        /// <summary>
        /// The single transform for the image; zooms and pans post-multiply onto it, so changes
        /// accumulate until ZoomToAspect resets it.
        /// </summary>
        private Matrix matrix = new Matrix();

        private float[] matrixValues = new float[9];

        /// <summary>
        /// Only the X scale is read; it equals the Y scale because every PostScale call passes the
        /// same value for both axes.
        /// </summary>
        public float MatrixScale => ZoomImageHelper.GetMatrixValue(matrix, matrixValues, Matrix.MscaleX);
        public float TranslateX => ZoomImageHelper.GetMatrixValue(matrix, matrixValues, Matrix.MtransX);
        public float TranslateY => ZoomImageHelper.GetMatrixValue(matrix, matrixValues, Matrix.MtransY);

        // Renderer related
        private ZoomImage zoomImage;

        private GestureDetector gestureDetector;

        // Image Dimensions
        private int viewWidth;

        private int viewHeight;

        private int intrinsicWidth;

        private int intrinsicHeight;

        // Zoom utility fields
        private bool isScaling;

        private float minScale;

        private float maxScale;

        private float minScaleFactor;

        private float maxScaleFactor;

        /// <summary>
        /// Finger spacing at the last pinch event; each Move compares against it and then replaces
        /// it.
        /// </summary>
        private float previousDistance;

        private int previousX;

        private int previousY;

        public ZoomImageView(Context context, ZoomImage zoomImage) : base(context)
        {
            this.zoomImage = zoomImage;
            // The element's MinScale and MaxScale are read here as factors of the fit scale;
            // ZoomToAspect later overwrites those element properties with absolute scales.
            this.minScaleFactor = (float)zoomImage.MinScale;
            this.maxScaleFactor = (float)zoomImage.MaxScale;
            this.LoadImage();
        }

        private void LoadImage()
        {
            // Both branches differ only in reading ImageSource as a file path or a URL; the load
            // runs asynchronously and calls SetImage on success.
            if (zoomImage.SourceType == ZoomImageSourceType.FileSource)
            {
                ImageService.Instance.LoadFile(zoomImage.ImageSource)
                    .LoadingPlaceholder(zoomImage.PlaceholderSource)
                    .ErrorPlaceholder(zoomImage.ErrorPlaceholderSource)
                    .Success(SetImage)
                    .Error((e) => {
                        Logger.Error($"Could not load image. Exception: {e.Message}");
                    })
                    .Into(this);
            }
            else if (zoomImage.SourceType == ZoomImageSourceType.WebSource)
            {
                ImageService.Instance.LoadUrl(zoomImage.ImageSource)
                    .LoadingPlaceholder(zoomImage.PlaceholderSource)
                    .ErrorPlaceholder(zoomImage.ErrorPlaceholderSource)
                    .Success(SetImage)
                    .Error((e) => {
                        Logger.Error($"Could not load image. Exception: {e.Message}");
                    })
                    .Into(this);
            }
        }

        private void SetImage()
        {
            // The success callback is marshalled to the main thread because it touches the view;
            // failures inside are logged instead of propagating.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Scale Type must be matrix
                    if (Drawable != null)
                    {
                        this.intrinsicWidth = Drawable.IntrinsicWidth;
                        this.intrinsicHeight = Drawable.IntrinsicHeight;
                        // Touch listening starts only once a drawable exists, while the gesture
                        // detector is created either way; until the detector exists, OnTouchEvent
                        // returns false.
                        this.SetOnTouchListener(this);
                    }
                    this.SetScaleType(ScaleType.Matrix);
                    this.gestureDetector = new GestureDetector(Context, new ZoomImageViewGestureDetector(this));
                }
                catch (Exception exception)
                {
                    Logger.Error($"Could not load image. Exception: {exception.Message}");
                }
            });
        }
        
        /// <summary>
        /// Records the new view size and refits the image before the base class applies the frame,
        /// so every layout pass discards the current zoom.
        /// </summary>
        protected override bool SetFrame(int l, int t, int r, int b)
        {
            viewWidth = r - l;
            viewHeight = b - t;
            this.ZoomToAspect();

            return base.SetFrame(l, t, r, b);
        }

        public void ZoomToAspect()
        {
            if (this.intrinsicWidth > 1 && this.intrinsicHeight > 1 && viewWidth > 1 && viewHeight > 1)
            {
                // Reset Matrix
                matrix.Reset();

                // Always use Scale Type Matrix
                this.SetScaleType(ScaleType.Matrix);
                
                // Compute Scale Factors
                float scaleWidth = (float)viewWidth / (float)intrinsicWidth;
                float scaleHeight = (float)viewHeight / (float)intrinsicHeight;
                // The fit scale is the smaller ratio: a 1000x500 view and a 2000x2000 image give
                // 0.5 and 0.25, so 0.25; with factors 1 and 3, the limits become 0.25 and 0.75.
                float scale = Math.Min(scaleWidth, scaleHeight); //Scale image to best fit for zoom values

                // Set Min Max Scale and Zoom
                this.minScale = scale * this.minScaleFactor;
                zoomImage.MinScale = this.minScale;

                this.maxScale = scale * this.maxScaleFactor;
                zoomImage.MaxScale = this.maxScale;

                // On a freshly reset matrix MatrixScale is 1, so the clamped factor passed here
                // becomes the absolute scale; Cutting then positions the fitted image.
                this.ZoomTo(scale, intrinsicWidth / 2, intrinsicHeight / 2);

                this.Cutting();
            }
        }

        /// <summary>
        /// Each TranslateX/TranslateY read re-fetches the matrix, so every check sees the shifts
        /// made before it. On an axis wider than the view, translation is held between -(scaled -
        /// view) and 0: a scaled width of 1500 in a 1000 view allows -500..0, so -600 is moved by
        /// +100. On a narrower axis the caps push translation to 0, then centering adds half the
        /// gap, so 250 in 1000 ends at 375.
        /// </summary>
        public void Cutting()
        {
            // Get Resulting Width, Scale and Translate Values
            int scaledImageWidth = (int)(intrinsicWidth * MatrixScale);
            int scaledImageHeight = (int)(intrinsicHeight * MatrixScale);

            // Check Right Cap
            if (TranslateX < -(scaledImageWidth - viewWidth))
            {
                matrix.PostTranslate(-(TranslateX + scaledImageWidth - viewWidth), 0);
            }
            // Check Left Cap
            if (TranslateX > 0)
            {
                matrix.PostTranslate(-TranslateX, 0);
            }

            // Check Top Cap
            if (TranslateY < -(scaledImageHeight - viewHeight))
            {
                matrix.PostTranslate(0, -(TranslateY + scaledImageHeight - viewHeight));
            }
            // Check Bottom Cap
            if (TranslateY > 0)
            {
                matrix.PostTranslate(0, -TranslateY);
            }

            // Center Horizontal
            if (scaledImageWidth < viewWidth)
            {
                matrix.PostTranslate((viewWidth - scaledImageWidth) / 2f, 0);
            }
            // Center Vertical
            if (scaledImageHeight < viewHeight)
            {
                matrix.PostTranslate(0, (viewHeight - scaledImageHeight) / 2f);
            }

            // Set Image Matrix and Update Zoom Level in Control
            ImageMatrix = matrix;
        }

        public void OnDoubleTap(int x, int y)
        {
            // At exactly the minimum scale, a double tap zooms to the maximum around the tap
            // point; at any other scale it returns to the minimum.
            if(MatrixScale == this.minScale)
            {
                this.ZoomTo(this.maxScale, x, y, true);
            }
            else
            {
                this.ZoomTo(this.minScale, x, y, true);
            }
        }

        /// <summary>
        /// Without animation, scale is a factor relative to the current scale, clamped so the
        /// result stays at or above minScale and, when zooming in, at or below maxScale. With
        /// animation, it is an absolute target that is not clamped.
        /// </summary>
        public void ZoomTo(float scale, int x, int y, bool animate = false)
        {
            // Apply FreeZoom
            if (!animate)
            {
                if (MatrixScale * scale < this.minScale)
                {
                    scale = this.minScale / MatrixScale;
                }
                else if (scale >= 1 && MatrixScale * scale > this.maxScale)
                {
                    scale = this.maxScale / MatrixScale;
                }
            }

            // Animate the scale and translate change
            if (animate)
            {
                // Converts the absolute target into a relative factor; a target of 0.75 from 0.25
                // gives 3.
                scale /= MatrixScale;

                TransitionSet transition = new TransitionSet();
                transition.AddTransition(new ChangeBounds());
                transition.AddTransition(new ChangeImageTransform());
                transition.SetDuration(500);
                // ChangeImageTransform animates the ImageView from its current matrix to the one
                // assigned below over 500 ms; the root view must be a ViewGroup for this cast.
                TransitionManager.BeginDelayedTransition((ViewGroup)this.RootView, transition);
                
            }
            matrix.PostScale(scale, scale);
            // PostScale scales about the view's top-left, moving the center c to c * scale;
            // shifting back by (c * scale - c) keeps the view center fixed.
            matrix.PostTranslate(-(viewWidth * scale - viewWidth) / 2, -(viewHeight * scale - viewHeight) / 2);    // Zoom to middle first

            // Now Zoom to double tap location
            matrix.PostTranslate(-(x - (viewWidth / 2)) * scale, 0);
            matrix.PostTranslate(0, -(y - (viewHeight / 2)) * scale);

            // Set Image Matrix and Update Zoom Level in Control
            ImageMatrix = matrix;
            // OnTouchEvent reads this CurrentScale back to decide whether to handle touches.
            zoomImage.CurrentScale = MatrixScale;
        }

		public bool OnTouch(View v, MotionEvent e)
        {
            return OnTouchEvent(e);

        }

		public override bool OnTouchEvent(MotionEvent e)
        {
            // Cancel when no Gesture Detector is created
            if (gestureDetector == null)
            {
                return false;
            }

            // Cancel when the image is zoomed in smaller then minscale
            if (zoomImage.CurrentScale < this.minScale)
            {
                return false;
            }
            
            // OnDown in the listener returns true, so every Down is consumed here and only records
            // the pan baseline; the switch below sees the remaining events, including the second
            // finger's down.
            if (gestureDetector.OnTouchEvent(e))
            {
                // Set Previous Point
                previousX = (int)e.GetX();
                previousY = (int)e.GetY();

                return true;
            }

            // Get Number of Touch Points
            int pointerCount = e.PointerCount;
            bool handled = false;

            // What action is being taken?
            switch (e.Action)
            {
                // e.Action keeps the pointer-index bits, so a second finger's down arrives as
                // Pointer2Down, listed beside PointerDown.
                case MotionEventActions.Down:
                case MotionEventActions.PointerDown:
                case MotionEventActions.Pointer2Down:
                    // If it is the second point, the user is zooming and scaling
                    if (pointerCount >= 2 && zoomImage.CurrentScale >= this.minScale)
                    {
                        // Calculate Distance between Points
                        previousDistance = ZoomImageHelper.GetDistance(e.GetX(0), e.GetX(1), e.GetY(0), e.GetY(1));

                        // Scaling Operation is starting
                        isScaling = true;

                        // now handled
                        handled = true;
                    }

                    break;
                case MotionEventActions.Move:

                    // Are there 2 touch points detected and the user is scaling?
                    if (pointerCount >= 2 && isScaling)
                    {
                        // The spread change is divided by the view diagonal, and (1 + change)²
                        // becomes the relative zoom factor: with a 2000 px diagonal, spreading by
                        // 100 px gives 1.05² = 1.1025 and pinching by 100 px gives 0.95² = 0.9025.
                        if (zoomImage.CurrentScale >= this.minScale)
                        {

                            // Calculate Distance between Points
                            float currentDistance = ZoomImageHelper.GetDistance(e.GetX(0), e.GetX(1), e.GetY(0), e.GetY(1));

                            // Calculate the Change in Distance
                            float zoomDistance = (currentDistance - previousDistance) / ZoomImageHelper.GetDispDistance(viewWidth, viewHeight);

                            // Save new distance
                            previousDistance = currentDistance;

                            // "Squarizing" of the Change
                            zoomDistance++;
                            zoomDistance *= zoomDistance;

                            // Change the zoom with new Value
                            this.ZoomTo(zoomDistance, viewWidth / 2, viewHeight / 2);

                            // Cut edges if needed
                            this.Cutting();

                            // now handled
                            handled = true;

                        }
                    }
                    else if ((!isScaling))
                    {
                        // In a single-finger pan the image follows the finger, so a move 30 px to
                        // the right gives diffX -30 and a translation of +30.
                        if (zoomImage.CurrentScale >= this.minScale)
                        {
                            // Calculate moving Distances
                            int diffX = previousX - (int)e.GetX();
                            int diffY = previousY - (int)e.GetY();

                            // Save new Points
                            previousX = (int)e.GetX();
                            previousY = (int)e.GetY();

                            // Move Image into new Values
                            matrix.PostTranslate(-diffX, -diffY);

                            // Cut edges if needed
                            this.Cutting();
                            
                            handled = true;
                        }
                    }
                    break;
                // On pointer-up events the pointer count still includes the lifting finger, so
                // releasing one of two fingers keeps isScaling set; one-finger panning resumes
                // only after the last finger lifts and a new Down arrives.
                case MotionEventActions.Up:
                case MotionEventActions.PointerUp:
                case MotionEventActions.Pointer2Up:
                    // No more tracking or only one finger left....no ore scaling
                    if (pointerCount <= 1)
                    {
                        isScaling = false;
                        handled = true;
                    }
                    break;
                case MotionEventActions.Cancel:
                    break;
                case MotionEventActions.Outside:
                    break;
            }

            return handled;
        }
    }
    
	/// <summary>
	/// Forwards double taps to the view; OnDown returns true, so the detector reports Down events
	/// as handled.
	/// </summary>
	public class ZoomImageViewGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        private readonly ZoomImageView zoomImageView;

        public ZoomImageViewGestureDetector(ZoomImageView zoomImageView)
        {
            this.zoomImageView = zoomImageView;
        }

		public override bool OnDown(MotionEvent e)
        {
            return true;
        }

		public override bool OnDoubleTap(MotionEvent e)
        {
            this.zoomImageView.OnDoubleTap((int)e.GetX(), (int)e.GetY());
            // An animated ZoomTo does not clamp translation, so Cutting is applied straight after
            // it.
            this.zoomImageView.Cutting();
            return true;
        }
    }
}

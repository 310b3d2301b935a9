/*
 * Builds a rounded image tile: an outer frame wraps an inner clipped frame, which wraps one cached
 * image. The outer frame's padding and background together act as a selection border that two
 * methods switch on and off. Id, grid position, drag flag, kind and an optional media file are
 * kept as bindable values that this class only stores and never reads for layout. Several image
 * settings are plain pass-throughs to the inner image. Copy builds a new tile from these values.
 */
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Plugin.Media.Abstractions;
using SharedUI.Util.Media;
using System.Collections.Generic;
using Xamarin.Forms;
using ImageSource = Xamarin.Forms.ImageSource;

namespace DorfFunkShared.UI.Post
{
    public class ReorderImage : Frame
    {
        public static readonly BindableProperty IdProperty = BindableProperty.Create(nameof(Id), typeof(string), typeof(ReorderImage), "");
        public static readonly BindableProperty PositionInGridProperty = BindableProperty.Create(nameof(PositionInGrid), typeof(int), typeof(ReorderImage), 0);
        public static readonly BindableProperty BeingDraggedProperty = BindableProperty.Create(nameof(BeingDragged), typeof(bool), typeof(ReorderImage), false);
        public static readonly BindableProperty KindProperty = BindableProperty.Create(nameof(Kind), typeof(ImageKind), typeof(ReorderImage), ImageKind.NEW);
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(MediaFile), typeof(ReorderImage), null);
        /// <summary>
        /// The only visual content. The pass-through properties below read and write it directly,
        /// so they are not bindable and raise no change notification on this frame.
        /// </summary>
        private readonly CustomCachedImage image = new CustomCachedImage();
        private readonly Frame imageContainer = new Frame();
        /// <summary>
        /// Static, so one transformation object is shared by the transformation lists of every
        /// tile.
        /// </summary>
        private static readonly RoundedTransformation roundedImageTransformation = new RoundedTransformation(4, 3, 2);

        public ReorderImage(string id, ImageSource source, ImageKind kind, MediaFile file = null)
        {
            this.Id = id;
            Source = source;
            Kind = kind;
            File = file;
            // Each tile gets a new list here, so the add to image.Transformations further down
            // changes only this tile's list. That add must come after this line, or this
            // assignment would replace the list and drop it.
            Transformations = new List<ITransformation>() { roundedImageTransformation };
            LoadingPlaceholder = ImageSource.FromFile("placeholder_thumbnails");
            ErrorPlaceholder = ImageSource.FromFile("placeholder_thumbnails_error");
            DownsampleToViewSize = true;
            CornerRadius = 5;
            Margin = 0;
            // With a transparent background this 2-unit padding is invisible.
            // SetWhiteSelectionBorder paints the background white, and the padding then shows as a
            // 2-unit white ring around the inner frame.
            Padding = 2;
            BackgroundColor = Color.Transparent;
            IsClippedToBounds = true;
            HasShadow = false;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            AutomationId = "BackgroundOfAddedPicture";
            // The inner radius of 4 sits just inside the outer radius of 5. The inner frame clips
            // the image, so the picture's corners follow this frame rather than the outer one.
            imageContainer.CornerRadius = 4;
            imageContainer.Margin = 0;
            imageContainer.Padding = 0;
            imageContainer.IsClippedToBounds = true;
            imageContainer.HasShadow = false;
            imageContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
            imageContainer.VerticalOptions = LayoutOptions.FillAndExpand;
            image.Aspect = Aspect.AspectFill;
            image.HorizontalOptions = LayoutOptions.CenterAndExpand;
            image.VerticalOptions = LayoutOptions.CenterAndExpand;
            // The rounded transformation is applied to the image pixels themselves, on top of the
            // clipping by the two frames.
            image.Transformations.Add(new RoundedTransformation(35, 3, 2));
            imageContainer.Content = image;
            Content = imageContainer;
        }

        /// <summary>
        /// Selection is shown only through the background colour. It does not change BeingDragged
        /// or any other stored value, and UndoWhiteSelectionBorder restores the constructor's
        /// transparent state.
        /// </summary>
        public void SetWhiteSelectionBorder()
        {
            this.BackgroundColor = Color.White;
        }

        public void UndoWhiteSelectionBorder()
        {
            this.BackgroundColor = Color.Transparent;
        }

        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// Reads and writes the inner image directly, so a Source set on a copy affects only that
        /// copy's image.
        /// </summary>
        public ImageSource Source
        {
            get { return image.Source; }
            set { image.Source = value; }
        }

        public List<ITransformation> Transformations
        {
            get { return image.Transformations; }
            set { image.Transformations = value; }
        }

        public ImageSource LoadingPlaceholder
        {
            get { return image.LoadingPlaceholder; }
            set { image.LoadingPlaceholder = value; }
        }

        public ImageSource ErrorPlaceholder
        {
            get { return image.ErrorPlaceholder; }
            set { image.ErrorPlaceholder = value; }
        }

        public bool DownsampleToViewSize
        {
            get { return image.DownsampleToViewSize; }
            set { image.DownsampleToViewSize = value; }
        }

        static void OnIdPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ReorderImage bindedObject = (ReorderImage)bindable;
            if (bindedObject != null)
                bindedObject.Id = (string)newvalue;
        }

        /// <summary>
        /// Only stored here. Nothing in this class moves the view when the value changes, so the
        /// caller must keep it in step with where the tile actually sits.
        /// </summary>
        public int PositionInGrid
        {
            get { return (int)GetValue(PositionInGridProperty); }
            set { SetValue(PositionInGridProperty, value); }
        }

        static void OnPositionInGridPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ReorderImage bindedObject = (ReorderImage)bindable;
            if (bindedObject != null)
                bindedObject.PositionInGrid = (int)newvalue;
        }

        public bool BeingDragged
        {
            get { return (bool)GetValue(BeingDraggedProperty); }
            set { SetValue(BeingDraggedProperty, value); }
        }

        static void OnBeingDraggedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ReorderImage bindedObject = (ReorderImage)bindable;
            if (bindedObject != null)
                bindedObject.BeingDragged = (bool)newvalue;
        }

        public ImageKind Kind
        {
            get { return (ImageKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        static void OnKindPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ReorderImage bindedObject = (ReorderImage)bindable;
            if (bindedObject != null)
                bindedObject.Kind = (ImageKind)newvalue;
        }

        public MediaFile File
        {
            get { return (MediaFile)GetValue(FileProperty); }
            set { SetValue(FileProperty, value); }
        }

        static void OnFilePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ReorderImage bindedObject = (ReorderImage)bindable;
            if (bindedObject != null)
                bindedObject.File = (MediaFile)newvalue;
        }

        /// <summary>
        /// The constructor already sets id, source, kind and file. The explicit assignments then
        /// add grid position, drag flag and scale. Transformations, placeholders and downsampling
        /// come from the constructor defaults, so changes made to those on the original are not
        /// carried over. The copy is not added to any layout.
        /// </summary>
        public ReorderImage Copy()
        {
            var copy = new ReorderImage(Id, Source, Kind, File);
            copy.Source = this.Source;
            copy.Id = this.Id;
            copy.PositionInGrid = this.PositionInGrid;
            copy.BeingDragged = this.BeingDragged;
            copy.File = this.File;
            copy.Kind = this.Kind;
            copy.Scale = Scale;
            // The same recognizer instances are added to the copy, not new ones, so both tiles
            // hold references to identical recognizer objects.
            foreach (var item in GestureRecognizers)
            {
                copy.GestureRecognizers.Add(item);
            }

            return copy;
        }


    }
}

/*
 * Lays out ReorderImage views in a Xamarin.Forms grid five per row, adding and removing row
 * definitions and height as images come and go, and, when a feature flag is on, lets the user drag
 * an image to a new slot. Images holds the logical order, and each child's PositionInGrid ties it
 * to an index there. During a drag the grid children stay in their cells and only Source and Id
 * move between them, while one floating view follows the finger and vacantPosition marks the empty
 * slot. Started sets up the floating view, Running moves it and shifts contents about every 100
 * ms, and Completed or Canceled drops it into the vacant slot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class ReorderGrid : Grid
    {
        public event EventHandler OnStartDragging;
        public event EventHandler OnStopDragging;
        /// <summary>
        /// Logical image order; AddImage reads its count, and the drag code overwrites and copies
        /// its entries by index.
        /// </summary>
        public List<ReorderImage> Images { get; set; } = new List<ReorderImage>();
        /// <summary>
        /// Five equal star-sized columns; slot index n sits at row n / 5, column n % 5.
        /// </summary>
        private static int cols = 5;
        private static int maxRows = 2;
        private static GridLength rowHeight = new GridLength(1, GridUnitType.Star);
        private static GridLength rowWidth = new GridLength(1, GridUnitType.Star);
        /// <summary>
        /// Starts at 0, so no row definitions exist until AddImage adds them.
        /// </summary>
        private int currentRows;
        private int currentHeightRequest;
        private const int defaultTimespan = 100;
        private bool animating = false;
        /// <summary>
        /// Each added row raises HeightRequest by this many units.
        /// </summary>
        private int standardRowHeight = 50;
        /// <summary>
        /// Static, so every ReorderGrid instance shares this one timer for throttling hit tests.
        /// </summary>
        private static Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Index of the empty slot during a drag, -1 otherwise.
        /// </summary>
        private int vacantPosition = -1;
        /// <summary>
        /// The view that follows the finger; replaced when a drag starts.
        /// </summary>
        private ReorderImage currentSender = new ReorderImage("", null, ImageKind.NEW);

        /// <summary>
        /// When true, the view at position 0 gets the white selection border after adds, removals
        /// and drops.
        /// </summary>
        public bool firstImageHasWhiteBorder { get; set; } = true;

        public ReorderGrid()
        {
            Padding = new Thickness(3.5, 5, 5, 5);
            Margin = new Thickness(0, 0);
            RowSpacing = 0;
            ColumnSpacing = 5;

            currentHeightRequest = 0;
            HeightRequest = currentHeightRequest * currentRows;
            for (var i = 1; i <= cols; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition {Width = rowWidth});
            }

            // Runs zero times here because currentRows is still 0.
            for (var i = 1; i <= currentRows; i++)
            {
                RowDefinitions.Add(new RowDefinition() {Height = rowHeight});
            }
        }

        public void AddImage(ReorderImage img)
        {
            // The slot is the last index of Images, so the image is expected to be in Images
            // already; with 7 entries it gets index 6, which is row 1 (6 / 5) and column 1 (6 %
            // 5).
            var index = Images.Count - 1;
            var row = index / cols;
            var col = index % cols;

            img.PositionInGrid = index;
            img.BeingDragged = false;
            img.HorizontalOptions = LayoutOptions.Start;
            img.Margin = new Thickness(0);

            // Without the flag images are placed but get no pan recognizer, so they cannot be
            // dragged.
            if (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ImageSorting"))
            {
                var panGesture = new PanGestureRecognizer();
                panGesture.PanUpdated += OnPanUpdated;
                img.GestureRecognizers.Add(panGesture);
            }

            // A row definition is added only when the image opens a new row in column 0, growing
            // the height by standardRowHeight.
            if (row >= 0 && row <= maxRows && col == 0)
                AddRow(row);

            Children.Add(img, col, row);
            
            if (col == 0 && row == 0 && firstImageHasWhiteBorder)
                UpdateWhiteBorderAroundFirstImage();

        }

        public void RemoveImage(string id)
        {
            foreach (var v in Children)
            {
                // The exact type comparison means subclasses of ReorderImage are never matched.
                if (v.GetType() == typeof(ReorderImage) && ((ReorderImage)v).Id == id)
                {
                    var col = Grid.GetColumn(v);
                    var row = Grid.GetRow(v);
                    Children.Remove(v);
                    ShiftImagesAfter(row, col);
                    // Leaving the loop right after the removal is required, since enumerating the
                    // changed collection further would throw; Images is not changed here.
                    break;
                }
            }
            
            if (firstImageHasWhiteBorder)
                UpdateWhiteBorderAroundFirstImage();
        }

        /// <summary>
        /// Clears the border on every ReorderImage child, then sets it on the child whose
        /// PositionInGrid is 0, if one exists.
        /// </summary>
        public void UpdateWhiteBorderAroundFirstImage()
        {
            if (Images.Count < 1)
                return;

            foreach (var v in Children)
            {
                if (v.GetType() != typeof(ReorderImage))
                    continue;

                ((ReorderImage) v).UndoWhiteSelectionBorder();
            }
            
            if (firstImageHasWhiteBorder)
            {
                var firstImage = GetView(0);
                firstImage?.SetWhiteSelectionBorder();
            }
        }
        /// <summary>
        /// Recursively pulls each following image back one cell in row-major order. Example: with
        /// six images, removing (row 0, col 2) moves col 3 to 2 and col 4 to 3, then (row 1, col 0)
        /// into (row 0, col 4); row 1 is now empty, so it is removed.
        /// </summary>
        private void ShiftImagesAfter(int row, int col)
        {
            // The last cell of row maxRows - 1 has no successor to pull in.
            if (row == maxRows - 1 && col == cols - 1)
                return;

            int nextRow, nextCol;
            if (col == cols - 1)
            {
                nextRow = row + 1;
                nextCol = 0;
            }
            else
            {
                nextRow = row;
                nextCol = col + 1;
            }

            var reorderImage = GetView(nextCol, nextRow);
            if (reorderImage == null)
            {
                // If the freed cell is column 0 and nothing follows, its row (nextRow equals row
                // here) is now empty.
                if (col == 0)
                    RemoveRow(nextRow);
                return;
            }

            // The image is now one slot earlier, so its position index drops by one.
            reorderImage.PositionInGrid--;
            Children.Add(reorderImage, col, row);
            // Moving the first image out of a row that held nothing else empties that row, so it
            // is removed and the shift ends.
            if (nextCol == 0 && GetView(nextCol + 1, nextRow) == null)
            {
                RemoveRow(nextRow);
                return;
            }

            ShiftImagesAfter(nextRow, nextCol);
        }

        private ReorderImage GetView(int pos)
        {
            foreach (var v in Children)
            {
                if (v.GetType() != typeof(ReorderImage))
                    continue;

                if (pos == ((ReorderImage) v).PositionInGrid)
                    return (ReorderImage) v;
            }

            return null;
        }

        private ReorderImage GetView(int col, int row)
        {
            foreach (var v in Children)
            {
                if (v.GetType() != typeof(ReorderImage))
                    continue;

                if (col == Grid.GetColumn(v) && row == Grid.GetRow(v))
                    return (ReorderImage) v;
            }

            return null;
        }

        /// <summary>
        /// Height shrinks by one standardRowHeight only while it exceeds that unit times the
        /// remaining rows; 100 with two rows becomes 50 after one removal.
        /// </summary>
        private void RemoveRow(int row)
        {
            RowDefinitions.RemoveAt(row);
            currentRows--;
            if (currentHeightRequest > standardRowHeight * currentRows)
            {
                currentHeightRequest -= standardRowHeight;
                HeightRequest = currentHeightRequest;
            }
        }

        /// <summary>
        /// The definition is appended at the end whatever row is passed.
        /// </summary>
        private void AddRow(int row)
        {
            RowDefinitions.Add(new RowDefinition() {Height = rowHeight});
            currentRows++;
            currentHeightRequest += standardRowHeight;
            HeightRequest = currentHeightRequest;
        }

        /// <summary>
        /// Counts children of exact type ReorderImage, so it can include the extra copy a drag
        /// adds.
        /// </summary>
        public int ImageViewCount()
        {
            var res = 0;
            foreach (var v in Children)
            {
                if (v.GetType() == typeof(ReorderImage))
                    res++;
            }

            return res;
        }

        private void OnPanUpdated(object s, PanUpdatedEventArgs e)
        {
            var image = (ReorderImage) s;
            var pos = -1;
            // The grid's own bounds, read on every update, limit how far the floating view can
            // move vertically.
            var topBorderBeforeDragging = Y;
            var bottomBorderBeforeDragging = Y + Height;
            var leftBorderBeforeDragging = X;
            var rightBorderBeforeDragging = X + Width;
            var totalWidth = Width;
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    if (OnStartDragging != null)
                        OnStartDragging(this, e);

                    if (!IsFocused)
                        Focus();

                    image.BeingDragged = true;
                    // The dragged image's index becomes the empty slot; its cell is looked up so
                    // the copy can be placed there.
                    vacantPosition = image.PositionInGrid;
                    var vacantPos = GetView(vacantPosition);
                    var vacantCol = 0;
                    var vacantRow = 0;
                    foreach (var v in Children)
                    {
                        if (v.GetType() == typeof(ReorderImage) && v.Equals(vacantPos))
                        {
                            vacantCol = Grid.GetColumn(v);
                            vacantRow = Grid.GetRow(v);
                            break;
                        }
                    }

                    // A copy with its own pan recognizer goes into the same cell, so one view can
                    // float while the other holds the slot.
                    var reorderImage = image.Copy();
                    var panGesture = new PanGestureRecognizer();
                    panGesture.PanUpdated += OnPanUpdated;
                    reorderImage.GestureRecognizers.Add(panGesture);
                    Children.Add(reorderImage, vacantCol, vacantRow);

                    // On Android the copy is dragged and the original hidden; elsewhere the
                    // original is dragged and the copy hidden.
                    if (Device.RuntimePlatform == "Android")
                    {
                        currentSender = reorderImage;
                        image.IsVisible = false;
                    }
                    else
                    {
                        currentSender = image;
                        reorderImage.IsVisible = false;
                    }
                    // Raising the floating view draws it above the other images.
                    bringCurrentSenderToFront();
                    break;
                case GestureStatus.Running:
                    if (!stopWatch.IsRunning)
                        stopWatch.Start();
                    double newTranslationY = currentSender.Y + e.TotalY;
                    // Example with the grid at Y 0 and the view at Y 60: TotalY -70 gives -10,
                    // above the top, so Max(-60, -70) keeps it at -60, flush with the top; too
                    // low, it is pinned so its bottom meets the grid's bottom.
                    if (newTranslationY < topBorderBeforeDragging)
                    {
                        newTranslationY = Math.Max(topBorderBeforeDragging - currentSender.Y, e.TotalY);
                    }
                    else if (newTranslationY + currentSender.Height > bottomBorderBeforeDragging)
                    {
                        newTranslationY = bottomBorderBeforeDragging - currentSender.Height - currentSender.Y;
                    }
                    else
                    {
                        newTranslationY = e.TotalY;
                    }
                    
                    // Horizontal movement is not clamped.
                    currentSender.TranslationX = e.TotalX;
                    currentSender.TranslationY = newTranslationY;
                    // The hit test runs at most once per 100 ms; resetting the stopwatch below
                    // starts the next wait.
                    if (!animating && stopWatch.IsRunning && stopWatch.ElapsedMilliseconds >= defaultTimespan)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            pos = HitTest(currentSender);
                            if (pos != -1 && pos != vacantPosition)
                            {
                                // Dragging forward raises the images between the old and new slot
                                // by one; dragging backward lowers them, and the target becomes
                                // vacant.
                                if (vacantPosition < pos)
                                {
                                    RaiseViewsFrom(pos);
                                    vacantPosition = pos;
                                }
                                else
                                {
                                    LowerViewsFrom(pos);
                                    vacantPosition = pos;
                                }

                                // The slot under the finger is hidden and emptied, becoming the
                                // new gap.
                                GetView(pos).IsVisible = false;
                                GetView(pos).Source = "";
                            }
                        });
                        stopWatch.Reset();
                    }

                    break;
                // A canceled drag ends like a completed one: the image lands in the current vacant
                // slot.
                case GestureStatus.Canceled:
                case GestureStatus.Completed:
                    image.BeingDragged = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The floating view's Source and Id are written into the vacant child,
                        // which is shown, and the floating view is removed.
                        Images[vacantPosition] = currentSender;
                        vacantPos = GetView(vacantPosition);
                        vacantPos.Source = Images[vacantPosition].Source;
                        vacantPos.Id = Images[vacantPosition].Id;
                        Images[vacantPosition].PositionInGrid = vacantPosition;
                        Children.Remove(currentSender);
                        vacantPos.IsVisible = true;
                        vacantPosition = -1;
                        if (OnStopDragging != null)
                            OnStopDragging(this, e);
                    });
                    if (firstImageHasWhiteBorder)
                        UpdateWhiteBorderAroundFirstImage();
                    break;
            }
        }

        /// <summary>
        /// Tests the floating view's centre, translation included, against each other image's
        /// bounds; the vacant slot is skipped and -1 means no hit.
        /// </summary>
        private int HitTest(ReorderImage sender)
        {
            double x = sender.X + sender.TranslationX + sender.Width / 2;
            double y = sender.Y + sender.TranslationY + sender.Height / 2;
            foreach (var v in Children)
            {
                if (v.GetType() == typeof(ReorderImage) && ((ReorderImage) v).PositionInGrid != vacantPosition)
                {
                    if (x >= v.X && x <= v.X + v.Width && y >= v.Y && y <= v.Y + v.Height)
                    {
                        return ((ReorderImage) v).PositionInGrid;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Moves contents one slot later, furthest first so nothing is overwritten; vacant 3, pos 1
        /// moves 2 to 3, then 1 to 2, leaving 1 empty.
        /// </summary>
        private void LowerViewsFrom(int pos)
        {
            if (pos >= Images.Count -1)
                return;
            if (pos + 1 == vacantPosition)
            {
                MoveViewFromTo(pos, pos + 1);
                return;
            }

            LowerViewsFrom(pos + 1);
            MoveViewFromTo(pos, pos + 1);
        }

        /// <summary>
        /// Mirror of LowerViewsFrom; vacant 1, pos 3 moves 2 to 1, then 3 to 2, leaving 3 empty.
        /// </summary>
        private void RaiseViewsFrom(int pos)
        {
            if (pos <= 0)
                return;
            if (pos - 1 == vacantPosition)
            {
                MoveViewFromTo(pos, pos - 1);
                return;
            }

            RaiseViewsFrom(pos - 1);
            MoveViewFromTo(pos, pos - 1);
        }

        /// <summary>
        /// Only Source and Id move between the two existing children; the Images entry is copied to
        /// posTo with its new index and posFrom is set to null.
        /// </summary>
        private void MoveViewFromTo(int posFrom, int posTo)
        {
            var oldPos = GetView(posFrom);
            var newPos = GetView(posTo);
            newPos.Source = oldPos.Source;
            newPos.Id = oldPos.Id;
            newPos.IsVisible = true;
            Images[posTo] = Images[posFrom].Copy();
            Images[posTo].PositionInGrid = posTo;
            Images[posFrom] = null;
        }

        private void bringCurrentSenderToFront()
        {
            if (currentSender != null)
            {
                RaiseChild(currentSender);
            }
        }

        public void printGrid()
        {
            foreach (var v in Children)
            {
                if (v.GetType() != typeof(ReorderImage)) continue;
                Grid.GetColumn(v);
                Grid.GetRow(v);
            }
            
            foreach (var img in Images)
            {
            }
        }

        /// <summary>
        /// Returns the grid to its constructed state: no children, no rows, an empty Images list
        /// and zero height.
        /// </summary>
        public void ClearPostImageCell()
        {
            Children.Clear();
            Images = new List<ReorderImage>();
            currentRows = 0;
            currentHeightRequest = 0;
            HeightRequest = currentHeightRequest * currentRows;
            RowDefinitions.Clear();
        }
    }
}

/*
 * Extends the badge-capable tabbed page renderer so that it can restyle and collapse the Android
 * bottom navigation bar of an ExtendedTabbedPage. When the page is attached with HideLabel set,
 * OnElementChanged finds the BottomNavigationView in the renderer's view tree, enlarges its icons
 * and hides their labels. OnElementPropertyChanged reacts to IsHidden by shrinking the bar's
 * layout height to zero or restoring a remembered height. The two methods share the cached bar
 * view and the last known bar height, and both use GetAllChildViews to search the view tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using de.bravavex.vellania.dd.SharedUI.Droid.Renderer;
using de.bravavex.vellania.dd.SharedUI.Renderer;
using Google.Android.Material.BottomNavigation;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Graphics.Drawables;
using de.bravavex.vellania.dd.BaseComponents;
using Plugin.Badge.Droid;
using Google.Android.Material.BottomAppBar;
using Java.Lang.Reflect;
using Android.Runtime;

namespace de.bravavex.vellania.dd.SharedUI.Droid.Renderer
{
    public class ExtendedTabbedPageRenderer : BadgedTabbedPageRenderer
    {
        private ExtendedTabbedPage ExtendedTabbedPage;
        /// <summary>
        /// Set in OnElementChanged only when HideLabel is true; otherwise it is looked up on the
        /// first IsHidden change.
        /// </summary>
        private BottomNavigationView BottomNavigationView;
        /// <summary>
        /// Last positive height measured before hiding; it is written back when the bar is shown
        /// again.
        /// </summary>
        private int BottomBarHeight;
        public ExtendedTabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // A null NewElement means the renderer is being detached, so nothing is restyled then.
            if (e.NewElement != null && Element is ExtendedTabbedPage)
            {
                ExtendedTabbedPage = (ExtendedTabbedPage) Element;
                if (ExtendedTabbedPage.HideLabel)
                {
                    // The loop does not stop at the first match, so if several bottom navigation
                    // views exist, the last one found stays cached.
                    foreach (var view in GetAllChildViews(ViewGroup))
                    {
                        if (view is BottomNavigationView bottomNavigationView)
                        {
                            BottomNavigationView = bottomNavigationView;
                            // Converts 34 dp into pixels for the current screen density; at
                            // density 2.0 this gives 68 px.
                            float size = TypedValue.ApplyDimension(ComplexUnitType.Dip, 34f, Context.Resources.DisplayMetrics);
                            bottomNavigationView.ItemIconSize = (int) size;
                            bottomNavigationView.LabelVisibilityMode = Google.Android.Material.BottomNavigation.LabelVisibilityMode.LabelVisibilityUnlabeled;
                        }
                    }
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                // When HideLabel was false, BottomNavigationView was not set in OnElementChanged,
                // so it is looked up here on first use.
                if (e.PropertyName == ExtendedTabbedPage.IsHiddenProperty.PropertyName)
                {
                    if (BottomNavigationView == null)
                    {
                        // LastOrDefault picks the same view that the loop in OnElementChanged
                        // would have cached.
                        BottomNavigationView = GetAllChildViews(ViewGroup).OfType<BottomNavigationView>().LastOrDefault();
                    }
                    ViewGroup.LayoutParams parameters = BottomNavigationView.LayoutParameters;
                    if (ExtendedTabbedPage.IsHidden)
                    {
                        // Height is only saved while positive, so hiding an already collapsed bar
                        // keeps the earlier real height.
                        if (BottomNavigationView.Height > 0)
                        {
                            BottomBarHeight = BottomNavigationView.Height;
                        }
                        parameters.Height = 0;
                    }
                    else
                    {
                        parameters.Height = BottomBarHeight;
                    }
                    // The mutated layout parameters are assigned again and the view is invalidated
                    // on the main thread, so the new height takes effect.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        BottomNavigationView.LayoutParameters = parameters;
                        BottomNavigationView.Invalidate();
                    });
                }
            } catch (Exception exc)
            {
                // Failures while handling a property change are logged as warnings and not
                // rethrown.
                Logger.Warn(exc.Message, exc);
            }
        }

        /// <summary>
        /// Returns every descendant in depth-first pre-order, excluding the starting view when it
        /// is a ViewGroup.
        /// </summary>
        private List<Android.Views.View> GetAllChildViews(Android.Views.View view)
        {
            if (!(view is ViewGroup vg)) 
            {
                return new List<Android.Views.View> {view}; 
            }
            var result = new List<Android.Views.View>();
            for (var i = 0; i < vg.ChildCount; i++) 
            {
                var child = vg.GetChildAt(i);
                var viewList = new List<Android.Views.View> {child};
                // A leaf child is added here and again by its own recursive call, for example
                // [child, child]; Distinct below drops the repeat.
                viewList.AddRange(GetAllChildViews(child));
                result.AddRange(viewList);
            }
            return result.Distinct().ToList();
        }
    }
}

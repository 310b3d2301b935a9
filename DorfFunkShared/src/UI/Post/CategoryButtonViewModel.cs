/*
 * Turns a Category into display data for one button: name, acronym, colour and a pair of images,
 * created only through FromCategory. Setting Active also raises change notifications for Image and
 * AcronymColor, which derive from it.
 */
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.Util;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    public class CategoryButtonViewModel : PropertyChangedViewModelBase
    {

        private const string ActiveGroupImage = "btn_create_category_groups_active.png";
        private const string InactiveGroupImage = "btn_create_category_groups_inactive.png";

        private bool _active;

        public Category Category { get; }

        public string Name { get; }
        public string Acronym { get; }

        /// <summary>
        /// Automation id derived from the display name, for example Name "X" gives "XButton".
        /// </summary>
        public string AutID => Name + "Button";

        public Color Color { get; }

        public string ActiveImage { get; }
        public string InactiveImage { get; }
        public string Image => Active ? ActiveImage : InactiveImage;

        /// <summary>
        /// An active button shows its acronym in white; an inactive one shows it in the category
        /// colour.
        /// </summary>
        public Color AcronymColor => Active ? Color.White : Color;

        public bool Active
        {
            get => _active;
            set
            {
                // No equality check is made, so assigning the same value still raises all three
                // notifications.
                _active = value;
                OnPropertyChanged(nameof(Active));
                OnPropertyChanged(nameof(Image));
                OnPropertyChanged(nameof(AcronymColor));
            }
        }

        /// <summary>
        /// Private, so every instance is built through FromCategory.
        /// </summary>
        private CategoryButtonViewModel(
            Category category,
            string name,
            string acronym,
            Color color,
            string activeImage,
            string inactiveImage)
        {
            Category = category;

            Name = name;
            Acronym = acronym;
            Color = color;

            ActiveImage = activeImage;
            InactiveImage = inactiveImage;
        }

        public static CategoryButtonViewModel FromCategory(Category category)
        {
            var color = category.GetColor();
            var name = category.GetName();
            if (category.IsGroup)
            {
                var group = category.Group;
                // Groups use their ShortName as the acronym and share one fixed pair of group
                // images.
                return new CategoryButtonViewModel(
                    category,
                    name,
                    group.ShortName,
                    color,
                    ActiveGroupImage,
                    InactiveGroupImage);
            }
            else
            {
                var categoryPostType = category.PostType;
                // Post-type buttons get no acronym; their images come from the post type's own
                // active and inactive image lookups.
                return new CategoryButtonViewModel(
                    category,
                    name,
                    null,
                    color,
                    categoryPostType.GetActiveImage(),
                    categoryPostType.GetInactiveImage());
            }
        }
    }
}

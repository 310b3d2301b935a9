/*
 * Shows one category as a button: the constructor wraps the category in a view model and binds it,
 * Active passes through to that view model, and clicks are re-raised through Clicked.
 */
using System;
using DorfFunkShared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryButton : StackLayout
    {
        public event EventHandler<EventArgs> Clicked;
        private readonly CategoryButtonViewModel _viewModel;
        public Category Category => _viewModel.Category;

        public bool Active
        {
            get { return _viewModel.Active; }
            set { _viewModel.Active = value; }
        }

        public CategoryButton(Category category)
        {
            InitializeComponent();
            _viewModel = CategoryButtonViewModel.FromCategory(category);
            this.BindingContext = _viewModel;
        }

        public void OnClicked(object sender, EventArgs args)
        {
            // Sender becomes this control, so handlers can read its Category.
            Clicked?.Invoke(this, args);
        }
    }
}

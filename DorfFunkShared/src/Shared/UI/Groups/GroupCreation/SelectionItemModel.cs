/*
 * Bindable row model for a selectable list whose setters raise change notifications and whose last
 * row drops its bottom bar's left inset, plus event args that carry a chosen row.
 */
using System;
using Xamarin.Forms;
namespace DorfFunkShared.Shared.UI.Groups.GroupCreation
{
	public class SelectionItemModel : PropertyChangedViewModelBase
	{
		private bool _isLast;

		public SelectionItemModel(string identifier, string title, string description, bool isSelected)
		{
			Identifier = identifier;
			Title = title;
			Description = description;
			IsSelected = isSelected;
		}

		public string Identifier { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Backing store for IsSelected, whose setter notifies even when the value is unchanged.
		/// </summary>
		private bool _isSelected { get; set; }
		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				_isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		public bool IsLast
		{
			get => _isLast;
			set
			{
				_isLast = value;
				OnPropertyChanged(nameof(IsLast));
				// BottomBarMargin is derived from IsLast, so bindings must be told it changed too.
				OnPropertyChanged(nameof(BottomBarMargin));
			}
		}

		public Thickness BottomBarMargin
		{
			get
			{
				if (IsLast == true)
				{
					return new Thickness(0);
				}
				else
				{
					// Non-last rows get a 16-unit left inset, while the last row gets zero on
					// every side.
					return new Thickness(16, 0, 0, 0);
				}
			}
		}
	}

	public class SelectedItemEvent : EventArgs
	{
		public SelectedItemEvent(SelectionItemModel selectedItem)
		{
			SelectedItem = selectedItem;
		}

		public SelectionItemModel SelectedItem { get; set; }
	}
}

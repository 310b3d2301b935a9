/*
 * Shows a person list that is loaded page by page through injected delegates: the fetch delegate
 * is used when the device was connected at construction or at the last refresh, and the get
 * delegate otherwise. Appearing with an empty list, pull-to-refresh and scrolling near the end all
 * call LoadNextPageAsync. It skips work once ReachedEnd is set, appends each page on the main
 * thread and then advances NextPageNumber. A refresh resets the counter to zero, so the next
 * page-zero response clears the list and puts optional special-role persons first.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Xamarin.Forms;
using Plugin.Connectivity;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using RENLAVO.PlatformComponents.Service.Person.Model;
using de.bravavex.vellania.dd.SharedComponents.Util;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PagedPersonListPage : ContentPage
	{
		private Func<int, Task<IPersonReferencePage>> getPageForNumber;
		private Func<int, Task<IPersonReferencePage>> fetchPageForNumber;
		private Func<Task<List<IPersonReferenceWithRole>>> getSpecialRolePersons;
		private PagedPersonListPageViewModel viewModel;
		private bool isOnline;
		
		public PagedPersonListPage(Func<int, Task<IPersonReferencePage>> getPageForNumber,
			Func<int, Task<IPersonReferencePage>> fetchPageForNumber,
			string pageTitle,
			Func<Task<List<IPersonReferenceWithRole>>> getSpecialRolePersons = null)
		{
			// Only the two page loaders are required; the special-role delegate may be null.
			if (getPageForNumber == null || fetchPageForNumber == null)
			{
				throw new ArgumentNullException(", " + nameof(getPageForNumber) + nameof(fetchPageForNumber));
			}
			
			InitializeComponent();
			
			this.getPageForNumber = getPageForNumber;
			this.fetchPageForNumber = fetchPageForNumber;
			this.getSpecialRolePersons = getSpecialRolePersons;
			// Connectivity is read here and again only on refresh, so a connection change in
			// between does not switch loaders.
			isOnline = CrossConnectivity.Current.IsConnected;
			
			NavigationPage.SetHasNavigationBar(this, false);

			viewModel = new PagedPersonListPageViewModel
			{
				PageTitle = pageTitle
			};
			BindingContext = viewModel;

			PersonListRefreshView.Command = RefreshCommand;
			PersonCollectionView.RemainingItemsThresholdReachedCommand = RemainingItemsThresholdReachedCommand;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			
			// Loading only when the list is empty keeps already loaded items when the page is
			// shown again.
			if (viewModel.PersonList.Count == 0)
			{
				Task.Run(async () => await LoadNextPageAsync().ConfigureAwait(true));
			}
		}

		private async Task LoadNextPageAsync()
		{
			if (viewModel.ReachedEnd)
			{
				return;
			}
			
			// The debounce key joins the title and the next page number, for example "Members3",
			// so triggers for the same page share one key.
			Debouncer.Debounce(viewModel.PageTitle + viewModel.NextPageNumber, async () =>
			{
				try
				{
					IPersonReferencePage nextPage;
					if (isOnline)
					{
						nextPage = await fetchPageForNumber.Invoke(viewModel.NextPageNumber).ConfigureAwait(true);
					}
					else
					{
						nextPage = await getPageForNumber.Invoke(viewModel.NextPageNumber).ConfigureAwait(true);
					}
					
					List<IPersonReferenceWithRole> specialRolePersons = null;
					if (getSpecialRolePersons != null)
					{
						specialRolePersons = await getSpecialRolePersons.Invoke().ConfigureAwait(true);
					}

					// A response for a page other than the one now expected is stale, typically
					// after a refresh reset the counter, and is dropped.
					if (nextPage != null && nextPage.PageNumber != viewModel.NextPageNumber)
					{
						return;
					}

					if (nextPage?.PersonReferences?.Any() == true)
					{
						await DeviceUtils.InvokeOnMainThreadAsync(() =>
						{
							// Page zero means a fresh start, so the list is rebuilt with
							// special-role persons ahead of regular entries.
							if (nextPage.PageNumber == 0)
							{
								viewModel.PersonList.Clear();
								viewModel.ReachedEnd = false;
								
								if (specialRolePersons?.Any() == true)
								{
									viewModel.PersonList.AddRange(specialRolePersons.Select(p =>
										new PagedPersonViewModel(p.PersonReference) {PersonDetail = p.Role}));
								}
							}

							// Moves the IsLastItem flag from the old tail to the new tail.
							if (viewModel?.PersonList?.Any() == true)
							{
								viewModel.PersonList.LastOrDefault().IsLastItem = false;
							}
							var persons = nextPage.PersonReferences.ToList();
							
							if (specialRolePersons?.Any() == true)
							{
								// Special-role persons are fetched again for every page, and
								// matching ids are dropped from each page; for example, with page
								// ids A, B, C and special id B, only A and C are appended.
								var specialRolePersonIds = specialRolePersons.Select(p => p?.PersonReference?.Id).Where(p => p != null);
								persons = persons.Where(p => !specialRolePersonIds.Contains(p.Id)).ToList();
							}
							
							viewModel.PersonList.AddRange(persons.Select(p => new PagedPersonViewModel(p)));
							
							viewModel.PersonList.LastOrDefault().IsLastItem = true;
						}).ConfigureAwait(true);
						// The counter advances only when the page had persons.
						viewModel.NextPageNumber++;
					}
					
					// A null page, or an IsLast that is true or null, marks the end.
					if (nextPage?.IsLast != false)
					{
						await DeviceUtils.InvokeOnMainThreadAsync(() =>
						{
							viewModel.ReachedEnd = true;
						}).ConfigureAwait(true);
					}
				}
				catch (Exception e)
				{
					// Any failure marks the end, so scrolling stops retrying until a refresh
					// clears ReachedEnd.
					Logger.Error(e.Message, e);
					
					await DeviceUtils.InvokeOnMainThreadAsync(() =>
					{
						viewModel.ReachedEnd = true;
					}).ConfigureAwait(true);
				}
			}, TimeSpan.FromSeconds(2));
		}
		
		/// <summary>
		/// Each read of this property builds a new Command; the constructor reads it once.
		/// </summary>
		public ICommand RefreshCommand => new Command(async () =>
		{
			isOnline = CrossConnectivity.Current.IsConnected;

			await DeviceUtils.InvokeOnMainThreadAsync(() =>
			{
				viewModel.NextPageNumber = 0;
				viewModel.ReachedEnd = false;
			}).ConfigureAwait(true);
			
			await LoadNextPageAsync().ConfigureAwait(true);
			
			await DeviceUtils.InvokeOnMainThreadAsync(() =>
			{
				PersonListRefreshView.IsRefreshing = false;
			});
		});

		public ICommand RemainingItemsThresholdReachedCommand => new Command(async () =>
		{
			await LoadNextPageAsync().ConfigureAwait(true);
		});
		
		private void BackButton_Tapped(object sender, EventArgs e)
		{
			SafeRemovePage();
		}
		
		/// <summary>
		/// CallerMemberName supplies the calling method's name, which is used only in the warning
		/// log.
		/// </summary>
		private void SafeRemovePage([CallerMemberName] string callerName = "")
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					await Navigation.PopAsync();
				}
				catch (Exception e)
				{
					Logger.Warn($"[{callerName}] Exception while poping page: " + e.Message, e);
				}
			});
		}
	}
}

using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using Xamarin.Essentials;

namespace DorfFunkShared.Shared.Service
{
	/// <summary>
	/// Service that handles post view analytics;
	/// 
	/// Locally, impressions and detail views are counted and then sent to the backend via api request after
	/// a certain time frame (defined by the backend, currently 6 hours) has passed. The times are in UTC.
	/// For every post in the current device list, the impression is marked and stored. If the user
	/// watches the post on the detail page, the detail view is marked as well.
	/// Only marking and storing a post once will prevent a spamming of the backend.
	/// A marking will be disregarded if a user is not logged in since there is no user id associated.
	/// Failed api calls will preserve the displayed and detail views in memory, that way no data is lost.
	/// </summary>
	public class PostViewService
	{
		private static PostViewService _instance;

		public static PostViewService Instance => _instance ?? (_instance = new PostViewService());
		private PostViewService()
		{
			// The processed lists are read from settings only once, when the singleton is created.
			LoadProcessedPostViews();
		}

		// Impressed and viewed posts are locally stored like this. This is preserved each time
		// the post service refreshes the post list from api.
		// Due to limitations of the prefstorage, we can't store objects and therefore use two lists with the same key
		// and value later when creating post views.
		private Dictionary<string, long> viewedDetailPosts = new Dictionary<string, long>();
		/// <summary>
		/// Keys are post ids and values are view timestamps. A post seen in both places appears in
		/// both dictionaries under the same key.
		/// </summary>
		private Dictionary<string, long> viewedOverviewPosts = new Dictionary<string, long>();

		/// <summary>
		/// Marks a post that was opened on the detail page but prevents marking if the post was already marked
		/// or if it was loaded from local storage.
		/// During the api refresh of the post service, all marked posts are sent to the backend and then cleared locally.
		/// Since the app could also crash, the viewed posts are saved separately as well and won't be sent to the backend again.
		/// </summary>
		/// <param name="postId">post id to mark</param>
		public void MarkPostDetailsViewed(string postId)
		{
			// The debounce key includes the post id, so calls for different posts are debounced
			// independently.
			Debouncer.Debounce($"MarkPostDetailsViewed_{postId}", () =>
			{
			   if (postId == null)
			   {
				   return;
			   }

			   // The first mark wins, and later marks of the same post keep the original time.
			   if (viewedDetailPosts.ContainsKey(postId))
			   {
				   return;
			   }

			   // Posts sent in an earlier batch, including batches from previous sessions, are
			   // never marked again until DeleteAllPostViews.
			   if (processedViewedDetailPosts.Any(p => p == postId))
			   {
				   return;
			   }
			   viewedDetailPosts.Add(postId, DateTimeUtils.toUtcMillis(DateTime.Now));

			}, TimeSpan.FromSeconds(10));
		}

		// See MarkPostDetailsViewed
		public void MarkPostOverviewed(string postId)
		{
			Debouncer.Debounce($"MarkPostOverviewed_{postId}", () =>
			{
			   if (postId == null)
			   {
				   return;
			   }

			   if (viewedOverviewPosts.ContainsKey(postId))
			   {
				   return;
			   }

			   if (processedViewedOverviewPosts.Any(p => p == postId))
			   {
				   return;
			   }

			   viewedOverviewPosts.Add(postId, DateTimeUtils.toUtcMillis(DateTime.Now));

			}, TimeSpan.FromSeconds(10));
		}

		// Combine the two dictionaries into a ClientPostView list
		private List<ClientPostView> GetPostViews()
		{
			// Example: overview {p1: 100}, detail {p1: 200, p2: 300} gives p1 with overview 100
			// and detail 200, and p2 with detail 300 only.
			List<ClientPostView> postViews = viewedOverviewPosts
				.Select(p => new ClientPostView(postId: p.Key, viewedOverviewDetailsTime: p.Value))
				.ToList();

			viewedDetailPosts.ForEach(p =>
			{
				var postView = postViews.Find(v => v.PostId == p.Key);
				if (postView != null)
				{
					postView.ViewedDetailTime = p.Value;
				}
				else
				{
					postViews.Add(new ClientPostView(postId: p.Key, viewedDetailTime: p.Value));
				}
			});

			return postViews;
		}

		// After sending one request to the backend, add the dictionary keys to the persisted lists of
		// processed viewed posts, then clear the current viewed post dictionaries.
		private void MarkCurrentPostViewsAsProcessed()
		{
			// Union drops duplicates, so each post id is persisted once however often it was sent.
			processedViewedDetailPosts = processedViewedDetailPosts.Union(viewedDetailPosts.Keys).ToList();
			processedViewedOverviewPosts = processedViewedOverviewPosts.Union(viewedOverviewPosts.Keys).ToList();
			// Storing happens before clearing. If storing throws, the current views stay in memory
			// and are sent again.
			StoreProcessedPostViews();

			DeleteCurrentPostViews();
		}

		// Persist the posts that were already sent to the backend
		// Used for prevention of double marking if the app crashed or has already sent the
		// post views to api.
		private List<string> processedViewedDetailPosts;
		private List<string> processedViewedOverviewPosts;
		private void LoadProcessedPostViews()
		{
			processedViewedDetailPosts = LocalSettings.ViewedDetailPosts;
			processedViewedOverviewPosts = LocalSettings.ViewedOverviewPosts;
		}
		private void StoreProcessedPostViews()
		{
			LocalSettings.ViewedDetailPosts = processedViewedDetailPosts;
			LocalSettings.ViewedOverviewPosts = processedViewedOverviewPosts;
		}

		private void DeleteCurrentPostViews()
		{
			viewedDetailPosts = new Dictionary<string, long>();
			viewedOverviewPosts = new Dictionary<string, long>();
		}

		/// <summary>
		/// Deletes all saved post views
		/// This clears not only the local dictionaries but also
		/// the persisted lists of processed posts, so impressions and views
		/// on previously marked posts might be marked and sent to the backend.
		/// </summary>
		public void DeleteAllPostViews()
		{
			DeleteCurrentPostViews();
			processedViewedDetailPosts = new List<string>();
			processedViewedOverviewPosts = new List<string>();
			StoreProcessedPostViews();
		}

		/// <summary>
		/// Sends all currently marked posts to the backend, posts that have already been sent won't be sent again.
		/// If the request fails for any reason, the posts will still preserve in the dictionaries and sent again
		/// until the request was successful.
		/// </summary>
		public async Task SendPostViewsAsync()
		{
			// When logged out nothing is sent, and the marks stay in memory for a later call.
			if (!AuthManager.Instance.IsLoggedIn)
			{
				return;
			}
			try
			{
				List<ClientPostView> postViews = GetPostViews();
				if (postViews == null || !postViews.Any())
				{
					return;
				}

				IGrapevinePostViewEventsApi api = new GrapevinePostViewEventsApi((SharedConfiguration)null);
				await api.OnPostsViewEventUsingPOSTAsyncWithHttpInfo(new ClientPostsViewEvent(postViews)).ConfigureAwait(continueOnCapturedContext: false);
				// This runs only after the POST returned without an exception. On failure the
				// dictionaries keep their entries and are sent again on the next call.
				MarkCurrentPostViewsAsProcessed();
			}
			catch (Exception e)
			{
				Logger.Error($"[PostService.SendPostViewsAsync] Exception: {e.Message}", e);
			}
		}
	}
}

/*
 * A modal page for picking a start date and time and an end, kept in a view model bound to the
 * page content. Four tap handlers each put one new date or time picker into a shared container,
 * and that picker writes its changes back into the view model. Changes to the end are stored as a
 * duration measured from the start. The right (done) button raises OnDateSelected with the start,
 * end, duration and all-day flag, then closes the modal. The left button only closes it.
 */
using System;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.UI.Post
{
	[global::Xamarin.Forms.Xaml.XamlFilePathAttribute("UI/Post/DateSelectionPage.xaml")]
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class DateSelectionPage : global::RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage
	{
		
		/// <summary>
		/// Raised only from OnRightButtonTap, just before the modal closes.
		/// </summary>
		public event global::System.EventHandler<DorfFunkShared.UI.Post.DateSelectedEventArgs> OnDateSelected;
		
		public DateSelectionPage (
		System.Nullable<global::System.DateTime> startDate = null,
		System.Nullable<global::System.DateTime> endDate = null,
		bool isAllDayEvent = true,
		bool isTimeEnabled = true
		)
		{
			InitializeComponent ();
			this.viewModel = new global::DorfFunkShared.UI.Post.DateSelectionPageViewModel ()
				{
					// With no start given, the start rounds up to the next full hour: at 14:37 it
					// becomes 15:37 minus 37 minutes, which is 15:00. Seconds are kept.
					StartDate = startDate ?? DateTime.Now.AddHours(1).Subtract(TimeSpan.FromMinutes(DateTime.Now.Minute)),
	
					Duration = endDate.HasValue && startDate.HasValue ? endDate.Value - startDate.Value : TimeSpan.FromHours(1),
					IsAllDayEvent = isAllDayEvent,
					IsTimeEnabled = isTimeEnabled,
				};
			// The binding goes on ChildContent, not the page, so the title bar keeps its own
			// context.
			base.ChildContent.BindingContext = this.viewModel;
			base.SetTitleBarContents(RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage.ModalType.TitleWithBothButtons, "Datum", "Fertig", "Abbrechen");
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout AllDaySwitchStackLayout;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Switch AllDaySwitch;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout AllDayEventStackLayout;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout TimeStackLayout;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.StackLayout DatePickerContainer;
		
		private DateSelectionPageViewModel viewModel;
		protected override async void OnLeftButtonTap(object sender, global::System.EventArgs e)
		{
			base.OnLeftButtonTap(sender, e);
			await base.PopModalPopUpViewAsync(true);
		}

		protected override async void OnRightButtonTap(object sender, global::System.EventArgs e)
		{	
			base.OnRightButtonTap(sender, e);
			var duration = this.viewModel.Duration;
			if (this.viewModel.IsAllDayEvent)
			{
				// For all-day events the times are ignored. A start on the 3rd at 10:00 and an end
				// on the 5th at 09:00 give exactly two days.
				duration = this.viewModel.EndDate.Date - this.viewModel.StartDate.Date;
			}
			
	        this.OnDateSelected?.InvokeSafely(this, new DateSelectedEventArgs
	        {
	            Duration = duration,
	            StartDate = this.viewModel.StartDate,
	            EndDate = this.viewModel.EndDate,
	            IsAllDayEvent = this.viewModel.IsAllDayEvent
	        });

	        await base.PopModalPopUpViewAsync(true);
		}
		
				private void ChangeStartDate(
			object sender,
			global::System.EventArgs e)
		{
			// The container holds at most one picker at a time, so opening one editor discards the
			// previous one.
			this.DatePickerContainer.Children.Clear();
			var startDatePicker = new global::Xamarin.Forms.DatePicker
				{
					Date = this.viewModel.StartDate
				};
			this.DatePickerContainer.Children.Add(startDatePicker);
			startDatePicker.Focus();
			startDatePicker.DateSelected += (s, ev) =>
				{
					// The chosen date arrives at midnight, so the old start time of day is added
					// back.
					this.viewModel.StartDate = ev.NewDate.Date + this.viewModel.StartDate.TimeOfDay;
	
				};
			
		}
				private void ChangeStartTime(
			object sender,
			global::System.EventArgs e)
		{
			this.DatePickerContainer.Children.Clear();
			var startTimePicker = new global::Xamarin.Forms.TimePicker
				{
					Time = this.viewModel.StartDate.TimeOfDay
				};
			this.DatePickerContainer.Children.Add(startTimePicker);
			startTimePicker.Focus();
			// The new time is read by watching the "Time" property for changes.
			startTimePicker.PropertyChanged += (s, ev) =>
				{
					if (ev.PropertyName == "Time")
					{
						this.viewModel.StartDate =
							this.viewModel.StartDate.Date + startTimePicker.Time;
					}
				};
			
		}
				private void ChangeEndDate(
			object sender,
			global::System.EventArgs e)
		{
			this.DatePickerContainer.Children.Clear();
			var endDatePicker = new global::Xamarin.Forms.DatePicker
				{
					// MinimumDate keeps the picker from offering an end date before the start
					// date.
					Date = this.viewModel.EndDate,
					MinimumDate = this.viewModel.StartDate
				};
			this.DatePickerContainer.Children.Add(endDatePicker);
			endDatePicker.Focus();
			endDatePicker.DateSelected += (s, ev) =>
				{
					// The new date is at midnight, so the end's time of day is added. With a start
					// of the 3rd at 10:00, an end time of 12:00 and the 5th chosen, the result is
					// 1d14h plus 12h, or 2d2h. Negative results are clamped to zero.
					var duration = ev.NewDate - this.viewModel.StartDate + this.viewModel.EndDate.TimeOfDay;
					if (duration < TimeSpan.Zero)
					{
						duration = TimeSpan.Zero;
					}

					this.viewModel.Duration =
						duration;
				};
			
		}
				private void ChangeEndTime(
			object sender,
			global::System.EventArgs e)
		{
			this.DatePickerContainer.Children.Clear();
			var endTimePicker = new global::Xamarin.Forms.TimePicker
				{
					Time = this.viewModel.EndDate.TimeOfDay
				};
			this.DatePickerContainer.Children.Add(endTimePicker);
			endTimePicker.Focus();
			endTimePicker.PropertyChanged += (s, ev) =>
				{
					if (ev.PropertyName == "Time")
					{
						// The end keeps its date and takes the new time. On the same day as a
						// 10:00 start, an end time of 09:00 gives −1h, which is clamped to zero.
						var duration = 
							this.viewModel.EndDate.Date + 
							endTimePicker.Time - 
							this.viewModel.StartDate;
	                    if (duration < TimeSpan.Zero)
	                    {
							duration = TimeSpan.Zero;
	                    }
						this.viewModel.Duration = 
							duration;
					}
				};
			
		}
		private void ChangeAllDaySwitch(
			object sender,
			global::System.EventArgs e)
		{
            // The flag is flipped rather than read from the switch, so it relies on the switch and
            // the view model staying in step.
            this.viewModel.IsAllDayEvent = !this.viewModel.IsAllDayEvent;
		}
	}
}

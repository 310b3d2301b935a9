/*
 * Wraps a convenience model and an image height for display, deriving visibility and a height
 * request from whether a model is set.
 */
using DorfFunkShared.Services.Convenience.Model;

namespace DorfFunkShared.Shared.UI.Conveniences
{
	/// <summary>
	/// ViewModel that is used in the ContentView <see cref="ConvenienceContentView"/>
	/// </summary>
	public class ConvenienceContentViewModel : PropertyChangedViewModelBase
	{
		public ConvenienceContentViewModel(ConvenienceModel convenienceModel, int imageHeight)
		{
			Convenience = convenienceModel;
			ImageHeight = imageHeight;
		}

		public ConvenienceModel Convenience { get; set; }
		public bool IsVisible => Convenience != null;
		/// <summary>
		/// Yields -1 while Convenience is set and 0 when it is null.
		/// </summary>
		public double HeightRequest => IsVisible ? -1 : 0;
		public int ImageHeight { get; set; }
	}
}

/*
 * Lists every feature name from FeatureBase as a switch cell whose initial state comes from
 * FeatureManager, and writes each switch change to LocalFeatureManager. The page keeps no state of
 * its own; the cell models carry the name and active flag.
 */
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using System.ComponentModel;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeatureManagementPage : BaseContentPage
    {
        public FeatureManagementPage()
        {
            InitializeComponent();
            FeatureBase.GetAllFeatureNames().ForEach(f =>
            {
                var cell = new FeatureTableViewCell(f, FeatureManager.IsFeatureEnabled(f));
                (cell.BindingContext as FeatureTableViewCellModel).PropertyChanged += FeatureSwitch_PropertyChanged;
                GeneralSection.Add(cell);
            });
        }

        private void FeatureSwitch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Logger.Debug("FeatureSwitch_PropertyChanged");
            // Any property change triggers a write of the model's current Active value, not only a
            // change to Active itself; a sender of another type is ignored.
            var model = sender as FeatureTableViewCellModel;
            if (model == null)
                return;

            LocalFeatureManager.Instance.SetFeatureEnabled(model.Name, model.Active);
        }
    }
}

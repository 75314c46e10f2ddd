/*
 * Answers the view model's two picker interactions with action sheets: first the car family, then
 * the maintenance step of the chosen family. Both handlers read their items from the view model
 * and write the choice back to it. Each sets the interaction's output at the end, on Cancel too,
 * so the awaiting command finishes.
 */
using System;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using SyroLix.Helpers;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.MaintenanceCalculator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenanceCalculatePage : BaseContentPage<MaintenanceCalculatePageViewModel>
    {
        public MaintenanceCalculatePage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;

            // The view model's Show...PickerCommands only ask; the page answers with action
            // sheets.
            ViewModel.ShowCarFamilyPickerInteraction.RegisterHandler(async context =>
            {
                var families = ViewModel.CarFamilyModelList;
                var result = await DisplayActionSheet("FormMaintenanceCalc_Label_Model".TryTranslate(),
                    "Common_Label_Cancel".TryTranslate(), null, families.Select(x => x.Descr).ToArray());
                // Cancel returns the cancel text or null, which matches no description, so index
                // is -1 and nothing changes. Select keeps the order, so the index also points into
                // families, and with two equal descriptions the first one wins.
                var index = Array.IndexOf(families.Select(x => x.Descr).ToArray(), result);
                if (index >= 0)
                {
                    // If the new family has no step with the old step's description, the step
                    // becomes null.
                    ViewModel.CarFamilyModelSelected = families[index];
                    // The step and its price belong to the old model: take the same step from the new one.
                    ViewModel.MaintenanceNumberModelSelected = families[index].MaintenanceNumberList.FirstOrDefault(x => x.Descr == ViewModel.MaintenanceNumberModelSelected?.Descr);
                }
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowMaintenancePickerInteraction.RegisterHandler(async context =>
            {
                // Reads the step list of the selected family, so a family must already be
                // selected.
                var numbers = ViewModel.CarFamilyModelSelected.MaintenanceNumberList;
                var result = await DisplayActionSheet("FormMaintenanceCalc_Label_MaintNumber".TryTranslate(),
                    "Common_Label_Cancel".TryTranslate(), null, numbers.Select(x => x.Descr).ToArray());
                var index = Array.IndexOf(numbers.Select(x => x.Descr).ToArray(), result);
                if (index >= 0)
                {
                    ViewModel.MaintenanceNumberModelSelected = numbers[index];
                }
                context.SetOutput(Unit.Default);
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only the width is passed on to the title view.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

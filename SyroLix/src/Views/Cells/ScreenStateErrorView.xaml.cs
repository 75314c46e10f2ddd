/*
 * Shows an error state whose button runs a command bound from outside, and only when that command
 * is set and reports it can execute.
 */
using ReactiveUI;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScreenStateErrorView : ContentView
    {
        /// <summary>
        /// No default value is given, so MainCommand stays null until bound, and clicks do nothing
        /// until then.
        /// </summary>
        public static readonly BindableProperty MainCommandProperty =
        BindableProperty.Create
        (
            nameof(MainCommand),
            typeof(ICommand), typeof(ScreenStateErrorView));

        public ICommand MainCommand
        {
            get { return (ICommand)GetValue(MainCommandProperty); }
            set { SetValue(MainCommandProperty, value); }
        }

        /// <summary>
        /// A null command is ignored; CanExecute is checked with null, but Execute receives true.
        /// </summary>
        public static void ExecuteCommand(ICommand command)
        {
            if (command == null)
            {
                return;
            }

            if (command.CanExecute(null))
            {
                command.Execute(true);
            }
        }

        private void MainCommandButton_Clicked(object sender, EventArgs e)
        {
            // Reads MainCommand at click time, so a rebinding takes effect on the next click.
            ExecuteCommand(MainCommand);
        }

        public ScreenStateErrorView()
        {
            InitializeComponent();
        }
    }
}

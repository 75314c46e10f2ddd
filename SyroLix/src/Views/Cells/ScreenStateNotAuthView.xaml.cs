/*
 * A Xamarin.Forms view whose button click runs a bindable command with a null parameter, only when
 * a command is set and reports it can execute.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ScreenStateNotAuthView: ContentView
	{
		public static readonly BindableProperty MainCommandProperty =
			BindableProperty.Create(
				nameof(MainCommand),
				typeof(ICommand),
				typeof(ScreenStateNotAuthView));

		public ICommand MainCommand
		{
			get => (ICommand)GetValue(MainCommandProperty);
			set => SetValue(MainCommandProperty, value);
		}
		
		public ScreenStateNotAuthView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads MainCommand at click time, so a command bound after construction is still used.
		/// </summary>
		private void MainCommandButton_Clicked(System.Object sender, System.EventArgs e)
		{
			ExecuteCommand(MainCommand);
		}

		public static void ExecuteCommand(ICommand command)
		{
			// An unbound command makes the click do nothing instead of throwing.
			if(command is null)
			{
				return;
			}
			
			if(command.CanExecute(null))
			{
				command.Execute(null);
			}
		}
	}
}

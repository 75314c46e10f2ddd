using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RackEntry: BasePlainEntry
	{
		public RackEntry ()
		{
            InitializeComponent();

			// entry exists only after InitializeComponent, so the base class gets it here.
			base.entry = entry;
		} // RackEntry
	} // RackEntry
} // SyroLix.Views.Controls

/*
 * Declares an empty partial App class plus a single-instance Visual Basic application wrapper
 * whose startup override stops after base handling.
 */
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;
using StartupEventArgs = Microsoft.VisualBasic.ApplicationServices.StartupEventArgs;

namespace CadAnomalyDetection
{
	public partial class App
	{

	}

	class SingleApplicationWrapper : WindowsFormsApplicationBase
	{
		public SingleApplicationWrapper()
		{
			IsSingleInstance = true;
		}

		protected override bool OnStartup(StartupEventArgs eventArgs)
		{
			base.OnStartup(eventArgs);
			// Returning false tells the base class not to continue its own startup.
			return false;
		}
	}
}

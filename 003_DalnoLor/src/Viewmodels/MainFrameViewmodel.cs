/*
 * Creates the Cyritor view model for the app, sends it to its login page, and then wraps it in a
 * CyritorWindow for binding. Dispose passes straight through to the Cyritor view model.
 */
using Cyritor;
using Cyritor.Interface;
using Cyritor.ViewModels;


namespace DalnoLor.Viewmodels
{
	public class MainFrameViewmodel
	{
		private readonly CyritorViewModel m_cyritorViewModel;
		public CyritorWindow CyritorWindow { get; }
		public MainFrameViewmodel(IAppMain appMain)
		{
			m_cyritorViewModel = new CyritorViewModel(appMain);
			GotoLoginPage();
			CyritorWindow = new CyritorWindow(m_cyritorViewModel);
		}

		public void GotoLoginPage()
		{
			m_cyritorViewModel.GotoLoginPage();
		}

		public void Dispose()
		{
			m_cyritorViewModel.Dispose();
		}
	}
}

/*
 * User control that creates its view model from the app and uses it as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using Cyritor.Interface;
using DalnoLor.Viewmodels;

namespace DalnoLor.View
{
	/// <summary>
	/// Interaction logic for MainFrame.xaml
	/// </summary>
	public partial class MainFrame : UserControl
	{
		private readonly MainFrameViewmodel m_viewModel;
		public MainFrame(IAppMain appMain)
		{
			InitializeComponent();
			m_viewModel = new MainFrameViewmodel(appMain);
			DataContext = m_viewModel;
			// Disposal is tied to Unloaded, so the view model is disposed once the control leaves
			// the visual tree.
			Unloaded += OnDispose;
		}

		private void OnDispose(object sender, RoutedEventArgs e)
		{
			m_viewModel.Dispose();
		}
	}
}

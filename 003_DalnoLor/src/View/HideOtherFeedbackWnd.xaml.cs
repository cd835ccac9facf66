/*
 * Dialog window that adds the shared language resources and binds to a new
 * HideOtherFeedbackViewmodel.
 */
using System.Windows;
using Cyritor.ViewModels;
using DalnoLor.Viewmodels;

namespace DalnoLor.View
{
	public partial class HideOtherFeedbackWnd : Window
	{
		public HideOtherFeedbackWnd()
		{
			InitializeComponent();
			Resources.MergedDictionaries.Add(CyritorViewModel.LanguageResource);
			DataContext = new HideOtherFeedbackViewmodel();
		}
	}
}

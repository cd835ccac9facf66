/*
 * Window whose whole content is replaced by an IssueEditControl built for the given issue, app and
 * parent page.
 */
using System.Windows;
using Cyritor.Interface;
using Cyritor.Models;
using Cyritor.ViewModels;
using Cyritor.Views;

namespace DalnoLor.View
{
	public partial class IssueEditWindow : Window
	{
		public IssueEditWindow(Issue issue, IAppMain appMain, IssuePageViewModel parent)
		{
			InitializeComponent();
			Content = new IssueEditControl(issue, appMain, parent);
		}
	}
}

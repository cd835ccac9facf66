/*
 * View model for a feedback dialog with an expandable detail section. DetailCommand flips
 * IsExpansive, and the IsExpansive setter then refreshes the DetailText label from the shared
 * language resources before raising change notifications. The sample image is chosen once from the
 * current language.
 */
using System.ComponentModel;
using System.Windows.Input;
using Cyritor.Commands;
using Cyritor.Models;
using Cyritor.ViewModels;

namespace DalnoLor.Viewmodels
{
	public class HideOtherFeedbackViewmodel : INotifyPropertyChanged
	{
		private bool m_isExpansive;
		private string m_detailText;
		public event PropertyChangedEventHandler PropertyChanged;

		public ICommand DetailCommand { get; }

		public string SampleImage { get; }

		public string DetailText
		{
			get => m_detailText;
			private set
			{
				m_detailText = value;
				OnPropertyChanged("DetailText");
			}
		}

		public bool IsExpansive
		{
			get => m_isExpansive;
			// DetailText is refreshed before IsExpansive is announced, so both notifications fire
			// on every set, even when the value is unchanged.
			set
			{
				m_isExpansive = value;
				SetDetailText();
				OnPropertyChanged("IsExpansive");
			}
		}

		public HideOtherFeedbackViewmodel()
		{
			DetailCommand = new RelayCommand<object>(OnClickDetail);
			// Set through the property rather than the field so DetailText starts out holding the
			// "ShowDetail" text.
			IsExpansive = false;
			// Any language other than English uses the "-de" image.
			SampleImage = CyritorViewModel.Language == Language.Eng
				? "/DalnoLor;component/Resources/Clash Detective-en.png"
				: "/DalnoLor;component/Resources/Clash Detective-de.png";
		}
		private void OnClickDetail(object obj)
		{
			IsExpansive = !IsExpansive;
		}
		private void SetDetailText()
		{
			// If the resource is missing or is not a string, the as cast leaves DetailText null.
			DetailText = IsExpansive ? 
				CyritorViewModel.LanguageResource["HideDetail"] as string : 
				CyritorViewModel.LanguageResource["ShowDetail"] as string;
		}
		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

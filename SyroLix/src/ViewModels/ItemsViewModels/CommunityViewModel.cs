/*
 * Exposes a community model's id, description and link as read-only values for list binding. Every
 * property reads straight through to the stored model.
 */
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.ItemsViewModels
{
	public class CommunityViewModel : ReactiveObject
	{
		private CommunityModel _model;

		public CommunityViewModel(CommunityModel model)
		{
			_model = model;
		}

	    public int CommunityId => _model.CommunityId;

	    public string Descr => _model.Descr;

	    public string CommunityUrl => _model.CommunityUrl;
	}
}

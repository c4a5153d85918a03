// Stand-in for Xamarin.Forms (application, pages, navigation, dialogs). Showing or hiding a page calls its OnAppearing or
// OnDisappearing; a page in a NavigationPage navigates on that NavigationPage's stack. DisplayAlert and DisplayActionSheet stay
// open (Page.OpenDialogs) until the host or a test answers with a button's text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application : Element
	{
		Page mainPage;
		bool loaded;

		public Application()
		{
			Current = this;
		}

		public static Application Current { get; set; }

		public Page MainPage
		{
			get { return mainPage; }
			set
			{
				var old = mainPage;
				mainPage = (Page)Adopt(value);
				if (loaded)
				{
					old?.SendDisappearing();
					mainPage.SendAppearing();
				}
			}
		}

		// What the platform does when the activity loads the application.
		internal void SendStart()
		{
			loaded = true;
			mainPage.SendAppearing();
		}
	}

	public class DialogArguments
	{
		readonly TaskCompletionSource<string> answer = new TaskCompletionSource<string>();

		public Page Page { get; internal set; }
		public string Title { get; internal set; }
		public string Message { get; internal set; }
		public IList<string> Buttons { get; internal set; }

		internal Task<string> Answer { get { return answer.Task; } }

		public void SetResult(string button)
		{
			Page.OpenDialogs.Remove(this);
			answer.SetResult(button);
		}
	}

	public interface INavigation
	{
		Task PushAsync(Page page);
		Task<Page> PopAsync();
	}

	public class Page : VisualElement
	{
		public static readonly List<DialogArguments> OpenDialogs = new List<DialogArguments>();

		// Tells the platform that a page is now shown.
		internal static event Action<Page> Shown;

		internal bool IsShown { get; private set; }
		public string Title { get { return Get<string>(); } set { Set(value); } }
		public FileImageSource Icon { get; set; }
		public Thickness Padding { get; set; }

		public INavigation Navigation
		{
			get
			{
				// Reading this outside a NavigationPage throws here; in Xamarin.Forms every page
				// returns a navigation object and the exception comes from PushAsync itself.
				for (Element e = this; e != null; e = e.Parent)
					if (e is NavigationPage)
						return (NavigationPage)e;
				throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
			}
		}

		protected virtual void OnAppearing()
		{
		}

		protected virtual void OnDisappearing()
		{
		}

		protected virtual bool OnBackButtonPressed()
		{
			return false;
		}

		public bool SendBackButtonPressed()
		{
			return OnBackButtonPressed();
		}

		internal virtual void SendAppearing()
		{
			if (IsShown)
				return;
			IsShown = true;
			OnAppearing();
			Shown?.Invoke(this);
		}

		internal virtual void SendDisappearing()
		{
			if (!IsShown)
				return;
			IsShown = false;
			OnDisappearing();
		}

		Task<string> Show(string title, string message, params string[] buttons)
		{
			var dialog = new DialogArguments { Page = this, Title = title, Message = message, Buttons = buttons.Where(b => b != null).ToList() };
			OpenDialogs.Add(dialog);
			return dialog.Answer;
		}

		public Task DisplayAlert(string title, string message, string cancel)
		{
			return Show(title, message, cancel);
		}

		public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			return await Show(title, message, accept, cancel) == accept;
		}

		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
		{
			return Show(title, null, buttons.Concat(new[] { destruction, cancel }).ToArray());
		}
	}

	public class ContentPage : Page
	{
		View content;

		public View Content { get { return content; } set { content = (View)Adopt(value); } }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return content == null ? Enumerable.Empty<Element>() : new Element[] { content }; }
		}
	}

	public class NavigationPage : Page, INavigation
	{
		readonly List<Page> stack = new List<Page>();

		public NavigationPage(Page root)
		{
			stack.Add((Page)Adopt(root));
		}

		public Page CurrentPage { get { return stack.Last(); } }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return stack.ToList(); }
		}

		public static void SetBackButtonTitle(BindableObject page, string value)
		{
		}

		public Task PushAsync(Page page)
		{
			var shown = IsShown;
			CurrentPage.SendDisappearing();
			stack.Add((Page)Adopt(page));
			if (shown)
				page.SendAppearing();
			return Task.CompletedTask;
		}

		public Task<Page> PopAsync()
		{
			var page = CurrentPage;
			if (stack.Count == 1)
				return Task.FromResult<Page>(null);
			stack.Remove(page);
			page.SendDisappearing();
			if (IsShown)
				CurrentPage.SendAppearing();
			return Task.FromResult(page);
		}

		protected override bool OnBackButtonPressed()
		{
			if (CurrentPage.SendBackButtonPressed())
				return true;
			if (stack.Count == 1)
				return false;
			PopAsync();
			return true;
		}

		internal override void SendAppearing()
		{
			base.SendAppearing();
			CurrentPage.SendAppearing();
		}

		internal override void SendDisappearing()
		{
			base.SendDisappearing();
			CurrentPage.SendDisappearing();
		}
	}

	public class MasterDetailPage : Page
	{
		Page master, detail;

		public Page Master { get { return master; } set { master = (Page)Adopt(value); } }

		public Page Detail
		{
			get { return detail; }
			set
			{
				var old = detail;
				detail = (Page)Adopt(value);
				if (IsShown)
				{
					old?.SendDisappearing();
					detail.SendAppearing();
				}
			}
		}

		public bool IsPresented { get { return Get<bool>(); } set { Set(value); } }

		public override IEnumerable<Element> LogicalChildren
		{
			get { return new Element[] { master, detail }; }
		}

		protected override bool OnBackButtonPressed()
		{
			if (IsPresented)
			{
				IsPresented = false;
				return true;
			}
			return detail.SendBackButtonPressed();
		}

		internal override void SendAppearing()
		{
			base.SendAppearing();
			master.SendAppearing();
			detail.SendAppearing();
		}

		internal override void SendDisappearing()
		{
			base.SendDisappearing();
			master.SendDisappearing();
			detail.SendDisappearing();
		}
	}
}

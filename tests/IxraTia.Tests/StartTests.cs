/*
 * Checks the first page the app opens, which depends on the settings file: a fresh file gives the
 * first-connection form, from its title to its validation button, and Registered values give the
 * menu with the home page.
 */
using System.Linq;
using IxraTia.Droid;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Tests
{
	public class StartTests
	{
		[Fact]
		public void AFreshSettingsFileShowsTheFirstConnection()
		{
			using (var host = new AppHost().Launch())
			{
				Assert.IsType<FormPage>(host.Page);
				Assert.Equal("Première Connexion", Program.Describe(host.Views[0]));
				Assert.Equal("<Valider mon inscription>", Program.Describe(host.Views.Last()));
			}
		}

		[Fact]
		public void ARegisteredDriverGetsTheMenuAndTheHomePage()
		{
			using (var host = new AppHost().Registered().Launch())
			{
				var root = Assert.IsType<RootPage>(Application.Current.MainPage);
				Assert.IsType<MenuPage>(root.Master);
				Assert.IsType<HomePage>(host.On<HomePage>());
				Assert.Contains(host.Views, v => Program.Describe(v) == "Déclarer un sinistre");
			}
		}
	}
}

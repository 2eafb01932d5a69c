/*
 * Runs the menu, help and about scenes through Session scripts and checks three things: the
 * "scene" lines the output gains when a scene loads, the "show" text lines, and controller fields.
 * X reads the x position of a button group's first object. The main menu test expects that x to be
 * 0 for the group in view and 20 for a group moved aside.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	public MenuTests() {
		Session.Fresh();
	}

	static float X(GameObject[] group) {
		return group[0].transform.position.x;
	}

	[Fact]
	public void MainMenuTakesClicksOnlyAfterItsRollInAndSwitchesGroups() {
		// A click one second in is lost: the menu is not yet ready for input, the title stays
		// empty and the main group stays at x 0.
		string o = Session.Run("MainMenu", "wait 1", "click FreeAction", "wait 2", "show");
		MMController mm = Session.Find<MMController>();
		Assert.Contains("title: \n", o);
		Assert.False(mm.readyForInput);
		Assert.Equal(0, X(mm.main), 1);

		o = Session.Continue("wait 1", "click FreeAction", "wait 4", "show");
		Assert.Contains("title: Free Mode", o);
		Assert.Equal(0, X(mm.freeMode), 1);
		Assert.Equal(20, X(mm.main), 1);

		o = Session.Continue("click BackAction", "wait 4", "show");
		Assert.Contains("title: \n", o);
		Assert.Equal(0, X(mm.main), 1);
		Assert.Equal(20, X(mm.freeMode), 1);

		o = Session.Continue("click ChampAction", "wait 4", "show");
		Assert.Contains("title: Championship", o);
		Assert.Equal(0, X(mm.champMode), 1);
	}

	[Fact]
	public void MainMenuActionsLoadTheirScenesWhenTheFadeOutEnds() {
		// ShopAction loads its scene only when the fade-out ends, between 0.8 and 1.2 seconds
		// after the click.
		string o = Session.Run("MainMenu", "wait 4", "click ShopAction", "wait 0.8");
		Assert.DoesNotContain("scene ShopScene", o);
		Assert.Contains("scene ShopScene", Session.Continue("wait 0.4"));
		Assert.Contains("scene AboutScene", Session.Run("MainMenu", "wait 4", "click AboutAction", "wait 1.2"));
		o = Session.Run("MainMenu", "wait 4", "click ChampAction", "wait 4", "click HelpAction", "wait 1.2");
		Assert.Contains("scene HelpScene", o);
		o = Session.Run("MainMenu", "wait 4", "click ChampAction", "wait 4", "click PremiumAction", "wait 1.2");
		Assert.Contains("scene CashShopScene", o);
	}

	[Fact]
	public void LoadIsHiddenUntilAChampionshipIsSaved() {
		// With nothing saved, the click reports no target, so there is no Load button to press and
		// no scene loads.
		string o = Session.Run("MainMenu", "wait 4", "click ChampAction", "wait 4", "click LoadChampAction", "wait 2");
		Assert.Contains("no target LoadChampAction", o);
		Assert.DoesNotContain("scene ChampionshipScene", o);

		Global.player.currentNation = Global.nations[4];
		Global.StartNewChampionship().Save();
		o = Session.Run("MainMenu", "wait 4", "click ChampAction", "wait 4", "click LoadChampAction", "wait 1.2");
		Assert.Contains("scene ChampionshipScene", o);
	}

	[Fact]
	public void HelpPagesWrapAroundAndBackLoadsTheMainMenu() {
		// There are three pages; a fourth click wraps back to page 1 and swaps which pane sits at
		// negative z.
		string o = Session.Run("HelpScene", "wait 0.1", "show", "click NextPageAction", "show", "click NextPageAction", "show");
		Assert.Contains("tm: 1/3", o);
		Assert.Contains("tm: 2/3", o);
		Assert.Contains("tm: 3/3", o);
		HelpController help = Session.Find<HelpController>();
		Assert.True(help.panes[2].localPosition.z < 0 && help.panes[0].localPosition.z > 0);
		o = Session.Continue("click NextPageAction", "show", "click BackToMainAction", "wait 1.2");
		Assert.Contains("tm: 1/3", o);
		Assert.True(help.panes[0].localPosition.z < 0 && help.panes[2].localPosition.z > 0);
		Assert.Contains("scene MainMenu", o);
	}

	[Fact]
	public void AboutButtonLoadsTheMainMenu() {
		Assert.Contains("scene MainMenu", Session.Run("AboutScene", "click AboutButton", "wait 1.2"));
	}

	[Fact]
	public void NativeLoadLevelLoadsTheNamedSceneOnlyWhenAnother() {
		// Asking for the scene already open adds no second scene line, an unknown name loads
		// nothing, and a later valid name still loads.
		string o = Session.Run("MainMenu", "send LoadLevel MainMenu", "wait 0.1");
		Assert.Equal("scene MainMenu\n", o);
		Assert.Contains("scene HelpScene", Session.Continue("send LoadLevel HelpScene", "wait 0.1"));
		o = Session.Run("MainMenu", "send LoadLevel NoSuchScene", "wait 0.1", "send LoadLevel HelpScene", "wait 0.1");
		Assert.Contains("scene HelpScene", o);
	}
}

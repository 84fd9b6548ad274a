using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void J8_Arrows_cycle_the_modes_and_a_city_mode_loads_its_scene_or_app()
	{
		StartGame();
		ModesButtonHandler modes = Object.FindObjectOfType<ModesButtonHandler>();
		// Single fails unless exactly one mode button is active, so this also checks that the
		// other buttons are hidden.
		string Shown() => modes.btns.Single(b => b.activeSelf).name;

		// Starting from the first mode, one press right shows Main City. Two more presses show
		// Free Mode, and one press left goes back to Fantasy City, so Fantasy City comes after
		// Main City.
		modes.OnClickArrowRight();
		Assert.Equal("Main City", Shown());
		modes.OnClickArrowRight();
		modes.OnClickArrowRight();
		Assert.Equal("Free Mode", Shown());
		modes.OnClickArrowLeft();
		Assert.Equal("Fantasy City", Shown());

		modes.OnSelectMode(true);
		Assert.True(MissionSystemHandler.levelsystem);

		// The app is not installed yet, so its store page is opened and the menu scene, index 1,
		// stays active.
		modes.OnLoadScene(2);
		Engine.Frame();
		Assert.Equal("https://play.google.com/store/apps/details?id=" + modes.bundleId, Application.openedURL);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		// Once the package is listed, the launch intent comes back named after it, and
		// startActivity logs that name.
		AndroidJavaObject.installed.Add(modes.bundleId);
		modes.OnLoadScene(2);
		Assert.Equal("startActivity " + modes.bundleId, Debug.messages.Last());

		// When the running app is that bundle, the mode loads its own scene by name instead of
		// leaving the app.
		Application.identifier = modes.bundleId;
		modes.OnLoadScene(2);
		Engine.Frame();
		Assert.Equal("Fantasy City", SceneManager.GetActiveScene().name);

		// A handler made fresh calls OnLoadScene with -1, and the check expects build index 2 to
		// load.
		Obj("Modes").AddComponent<ModesButtonHandler>().OnLoadScene(-1);
		Engine.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void J9_Settings_store_the_volumes_and_mute_all_and_players_apply_them()
	{
		// The handler sleeps while its slider and toggle fields are set, so it wakes with all its
		// fields filled; with no saved prefs, the sound slider starts at 1.
		SettingsHandler settings = Sleeping<SettingsHandler>("Settings");
		settings.sound = With<Slider>(Obj("Sound", settings.gameObject));
		settings.music = With<Slider>(Obj("Music", settings.gameObject));
		settings.muteall = With<Toggle>(Obj("Mute", settings.gameObject));
		settings.gameObject.SetActive(true);
		Assert.Equal(1f, settings.sound.value);

		// Muting stores 0 for both volumes and moves both sliders to 0. Unmuting restores 1 in
		// both places.
		settings.muteall.isOn = true;
		settings.OnClickMuteAll();
		Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat("sound"), settings.music.value));
		settings.muteall.isOn = false;
		settings.OnClickMuteAll();
		Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("music"), settings.sound.value));

		settings.sound.value = 0.3f;
		settings.OnChangeSoundSlider();
		settings.music.value = 0.6f;
		settings.OnChangeMusicSlider();
		SoundMusicHandler effects = Sleeping<SoundMusicHandler>("Effects");
		effects.sound = true;
		AudioSource effectsAudio = With<AudioSource>(effects.gameObject);
		effects.gameObject.SetActive(true);
		AudioSource menuMusic = With<AudioSource>(Obj("Menu Music"));
		With<MainMenuBGMusic>(menuMusic.gameObject);
		// One frame lets the new players read the stored 0.3 and 0.6.
		Engine.Frame();

		Assert.Equal(0.3f, effectsAudio.volume);
		Assert.Equal(0.6f, menuMusic.volume);
		Assert.False(settings.muteall.isOn);
	}

	[Fact]
	public void J10_Menu_and_loading_screens_pick_an_entry_and_the_panel_freezes_and_hides()
	{
		MianMenuRandomImage image = Sleeping<MianMenuRandomImage>("Background");
		image.images = new[] { new Sprite(), new Sprite(), new Sprite() };
		With<Image>(image.gameObject);
		LoadingRandomTextTip tip = Sleeping<LoadingRandomTextTip>("Tip");
		tip.tips = new[] { "a", "b", "c" };
		With<Text>(tip.gameObject);
		GameObject inventory = Obj("Inventory", null, "Inventory"), minimap = Obj("MiniMap", null, "MiniMap");
		LoadingPanelHandler loading = Sleeping<LoadingPanelHandler>("Loading");
		// With reactive set, the check expects the panel to freeze time and hide the objects
		// tagged Inventory and MiniMap while it is active, and to undo both when it is
		// deactivated.
		loading.reactive = true;
		image.gameObject.SetActive(true);
		tip.gameObject.SetActive(true);
		loading.gameObject.SetActive(true);
		Engine.Frame();

		// The checks only require a listed entry, so they do not depend on the random seed.
		Assert.Contains(image.GetComponent<Image>().sprite, image.images);
		Assert.Contains(tip.GetComponent<Text>().text, tip.tips);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(inventory.activeSelf || minimap.activeSelf);
		loading.gameObject.SetActive(false);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(inventory.activeSelf && minimap.activeSelf);
	}

	[Fact]
	public void J11_Restart_quit_change_weapon_and_destroy_by_tag()
	{
		StartGame();
		SceneManager.LoadScene(2);
		Engine.Frame();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Time.timeScale = 0;

		// Restart is expected to reload scene 2 at normal speed: the old player is destroyed and a
		// new one is made.
		Obj("Game Over").AddComponent<GameOverPanel>().OnClickRestart();
		Engine.Frame();
		Assert.Equal((2, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
		Assert.False(player);
		Assert.True(GameObject.FindGameObjectWithTag("Player"));

		InventoryItemsHandler pause = Obj("Pause").AddComponent<InventoryItemsHandler>();
		// Changing weapon is expected to clear this flag.
		AmmoHandler.dontaddammo = true;
		pause.OnClickChangeWeapon();
		Assert.False(AmmoHandler.dontaddammo);
		Obj("Enemy", null, "Enemy");
		Obj("Enemy", null, "Enemy");
		// Destruction takes effect only after a frame, hence the Frame call before the check.
		pause.DestroyGameObjects("Enemy");
		Engine.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

		Time.timeScale = 0;
		// Quitting is expected to return to the menu, index 1, and unfreeze time.
		pause.OnClickQuit();
		Engine.Frame();
		Assert.Equal((1, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
	}

	[Fact]
	public void J12_Tutorial_shows_once_per_key()
	{
		Tutorial first = Sleeping<Tutorial>("Tutorial");
		first.PlayerPrefKey = "tutorial-ride";
		first.Inventory = Obj("Inventory");
		first.Inventory.SetActive(false);
		// On the first run the key is unset, so the tutorial stays shown, shows the inventory and
		// stores 1 under the key.
		first.gameObject.SetActive(true);
		Assert.True(first.Inventory.activeSelf && first.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial-ride"));

		Tutorial again = Sleeping<Tutorial>("Tutorial");
		again.PlayerPrefKey = "tutorial-ride";
		again.Inventory = Obj("Inventory");
		// With the key now 1, the second tutorial hides itself and its inventory object is
		// destroyed.
		again.gameObject.SetActive(true);
		Engine.Frame();
		Assert.False(again.gameObject.activeSelf);
		Assert.False(again.Inventory);
	}

	[Fact]
	public void J13_Ads_show_a_banner_and_an_interstitial_once_loaded()
	{
		// One frame is expected to show a top banner for this unit and to load one interstitial.
		Obj("Ads").AddComponent<AdmobCalling>().AndroidBanner = "banner-unit";
		Engine.Frame();
		Assert.True(BannerView.made.Single().shown);
		Assert.Equal(AdPosition.Top, BannerView.made[0].position);
		Assert.True(InterstitialAd.made.Single().loaded);

		Obj("Level End").AddComponent<InterstationCalling>();
		// After a short run, the first interstitial is shown, a second one is loaded and the flag
		// is cleared.
		Engine.Run(0.05f);
		Assert.True(InterstitialAd.made[0].shown);
		Assert.Equal(2, InterstitialAd.made.Count);
		Assert.False(AdmobCalling.showinterstitial);

		Obj("Chartboost").AddComponent<ChartboostCalling>();
		// Before Chartboost.Create nothing is shown; after it, a new caller shows the default
		// location.
		Engine.Frame();
		Assert.Empty(Chartboost.shown);
		Chartboost.Create();
		Obj("Chartboost").AddComponent<ChartboostCalling>();
		Engine.Frame();
		Assert.Equal(CBLocation.Default, Chartboost.shown.Single());
	}

	[Fact]
	public void J14_Notifications_schedule_the_first_notification()
	{
		Obj("Notifications").AddComponent<NotificationsTest>();
		Engine.Frame();
		Assert.Equal("First", Area730.Examples.ExampleSceneController.scheduled.Single());
	}
}

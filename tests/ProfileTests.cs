/*
 * Checks the profile and menu through LoadData and PlayfabFacebookAuthExample. Saved PlayerPrefs
 * and a profile picture in folder seed offline starts, and Online with PlayFabTitle seeds
 * signed-in starts. StartGame loads the menu scene at build index 1, and the tests then read the
 * LoadData panel, the profile dictionaries, PlayerPrefs and the faked PlayFab and FB records.
 * Further tests cover the leaderboard, sharing, currency and stat rewards, and the store and equip
 * paths feeding vItemManager.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using Invector.ItemManager;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProfileTests : GameTest
{
	/// <summary>
	/// Looked up each time it is called, since StartGame builds a new panel.
	/// </summary>
	static LoadData Panel() => Object.FindObjectOfType<LoadData>();

	[Fact]
	public void J1_Start_opens_the_menu_with_the_saved_profile_offline()
	{
		PlayerPrefs.SetInt("gold", 120);
		PlayerPrefs.SetString("pfid", "P-7");
		PlayerPrefs.SetString("fbName", "Ann");
		// A 64 by 32 picture lets the test tell the loaded sprite by its width.
		File.WriteAllBytes(Path.Combine(folder, "profilepic.png"), new Texture2D(64, 32).EncodeToPNG());

		PlayfabFacebookAuthExample profile = StartGame();

		Assert.Equal((1, true, "P-7", "Ann", "120", 64), (SceneManager.GetActiveScene().buildIndex, (bool)profile, Panel().id.text, Panel().name.text, Panel().gold.text, Panel().profile_img.sprite.texture.width));
		// Without a connection the start logs "Connection Not Found" and still opens the menu.
		Assert.Contains(Debug.messages, m => m.Contains("Connection Not Found"));
		NoExceptions();
	}

	[Fact]
	public void J1_Start_with_no_save_shows_an_empty_profile()
	{
		StartGame();

		// With nothing saved the labels are empty, gold is 0 and there is no sprite.
		Assert.Equal(("", "", "0", null), (Panel().id.text, Panel().name.text, Panel().gold.text, Panel().profile_img.sprite));
		NoExceptions();
	}

	static void SeedTitle()
	{
		TitlePlayer me = PlayFabTitle.PlayerOf("1001");
		// Player 1001 owns instance inst-1 of item 10. The catalog prices items 10 and 16 in GD.
		me.Inventory.Add(new ItemInstance { ItemInstanceId = "inst-1", ItemId = "10" });
		PlayFabTitle.Catalog.Add(new CatalogItem { ItemId = "10", VirtualCurrencyPrices = { ["GD"] = 250 } });
		PlayFabTitle.Catalog.Add(new CatalogItem { ItemId = "16", VirtualCurrencyPrices = { ["GD"] = 900 } });
	}

	[Fact]
	public void J2_Sign_in_fills_the_profile_from_Facebook_and_PlayFab_and_saves_it()
	{
		Online();
		SeedTitle();

		PlayfabFacebookAuthExample profile = StartGame();
		Engine.Frame();

		Assert.Equal(("1001", "Sam", PlayFabTitle.PlayerOf("1001").PlayFabId, true), (profile.fbid, profile.fbName, profile.pfid, PlayfabFacebookAuthExample.fbloggedin));
		// playeritems maps instance to item id, and storeitems maps item id to its GD price.
		Assert.Equal(("10", "900"), (profile.playeritems["inst-1"], profile.storeitems["16"]));
		// Owned items are saved as instance=item pairs.
		Assert.Equal((profile.pfid, "inst-1=10"), (PlayerPrefs.GetString("pfid"), PlayerPrefs.GetString("playeritems")));
		Assert.Equal((1, false, 200), (SceneManager.GetActiveScene().buildIndex, Panel().loginbutton.activeSelf, Panel().profile_img.sprite.texture.width));
		Assert.True(File.Exists(Path.Combine(folder, "profilepic.png")));
	}

	[Fact]
	public void J2_Cancelled_sign_in_keeps_the_offline_profile_and_opens_the_menu()
	{
		PlayerPrefs.SetInt("gold", 40);
		// A null Facebook id cancels sign-in. The profile stays offline with no pfid and shows the
		// saved gold with the login button.
		Online(facebookId: null);

		PlayfabFacebookAuthExample profile = StartGame();

		Assert.Equal((1, false, false, "", "40", true), (SceneManager.GetActiveScene().buildIndex, PlayfabFacebookAuthExample.fbloggedin, profile.internet, profile.pfid, Panel().gold.text, Panel().loginbutton.activeSelf));
		NoExceptions();
	}

	[Fact]
	public void J3_Profile_view_pauses_and_shows_the_stats_and_picture()
	{
		PlayerPrefs.SetString("pfid", "P-7");
		PlayerPrefs.SetString("playerstats", "peoplekilled=3;zombieskilled=4;carsdestroyed=5;highlevel=2");
		File.WriteAllBytes(Path.Combine(folder, "profilepic.png"), new Texture2D(48, 48).EncodeToPNG());
		StartGame();
		ProfileViewer view = Sleeping<ProfileViewer>("Profile View");
		GameObject v = view.gameObject;
		(view.profile_view_img, view.id, view.name, view.kills) = (With<Image>(v), Label("Id", v), Label("Name", v), Label("Kills", v));
		(view.zombies, view.destroyedcars, view.mission) = (Label("Zombies", v), Label("Cars", v), Label("Mission", v));

		view.gameObject.SetActive(true);
		Engine.Frame();

		// While the viewer is open time is paused, and every stat shows from the saved playerstats
		// string.
		Assert.Equal(new object[] { 0f, "P-7", "3", "4", "5", "2", 48 }, new object[] { Time.timeScale, view.id.text, view.kills.text, view.zombies.text, view.destroyedcars.text, view.mission.text, view.profile_view_img.sprite.texture.height });
		view.gameObject.SetActive(false);
		// Closing the viewer restores normal time.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J4_Leaderboard_lists_the_statistic_highest_first()
	{
		Online();
		PlayFabTitle.PlayerOf("2").Statistics["peoplekilled"] = 7;
		PlayFabTitle.PlayerOf("2").DisplayName = "Bo";
		PlayFabTitle.PlayerOf("3").Statistics["peoplekilled"] = 30;
		PlayFabTitle.PlayerOf("3").DisplayName = "Cy";
		// Player 4 has no peoplekilled value, so the board leaves them out.
		PlayFabTitle.PlayerOf("4").Statistics["carsdestroyed"] = 99;
		StartGame();

		Panel().OnClickLeaderBoard("peoplekilled");

		Transform board = Panel().leaderboadparent.transform;
		// Rows read "rank. name value", highest first.
		Assert.Equal(new[] { "1. Cy 30", "2. Bo 7" }, Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<Text>().text));
	}

	[Fact]
	public void J5_Share_invite_and_request_reach_Facebook()
	{
		Online();
		StartGame();

		Panel().OnClickShare();
		Panel().OnClickInvite();
		Panel().OnClickRequest();

		// FB.asked holds one entry per call; its first word is the dialog used.
		Assert.Equal(new[] { "ShareLink", "AppInvite", "AppRequest" }, FB.asked.Select(a => a.Split(' ')[0]));
	}

	[Fact]
	public void J6_Coin_and_counters_reward_save_and_raise_the_wanted_level()
	{
		// Each counter starts at 4, so one call each brings it to 5.
		PlayerPrefs.SetString("playerstats", "peoplekilled=4;zombieskilled=4;carsdestroyed=4");
		PlayfabFacebookAuthExample profile = StartGame();
		GameObject coin = Obj("Coin"), trigger = Obj("Trigger", coin);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<OnCollectCurrency>();
		Box("Player", Vector3.zero, "Player");
		Engine.Run(0.1f);
		Panel().OnAddKills();
		Panel().OnAddZombieKills();
		Panel().OnAddCarDestroyed();

		// The coin pays between 15 and 19 gold, and the total is saved to PlayerPrefs.
		Assert.InRange(profile.gold, 15, 19);
		// The coin object is destroyed on pickup, and the counters raise the wanted level to 2.
		Assert.Equal((profile.gold, false, 2), (PlayerPrefs.GetInt("gold"), (bool)coin, PlayerWantedLevelHandler.wantedlevel));
		// The saved string keeps the stat order and adds highlevel=0.
		Assert.Equal("peoplekilled=5;zombieskilled=5;carsdestroyed=5;highlevel=0", PlayerPrefs.GetString("playerstats"));
	}

	[Fact]
	public void J6_Online_rewards_reach_PlayFab()
	{
		Online();
		PlayfabFacebookAuthExample profile = StartGame();

		Panel().OnAddGold();
		Panel().OnAddKills();

		TitlePlayer me = PlayFabTitle.PlayerOf("1001");
		// Online, gold is mirrored as GD currency and kills as a PlayFab statistic.
		Assert.Equal((profile.gold, 1), (me.VirtualCurrency["GD"], me.Statistics["peoplekilled"]));
	}

	static (LoadData, Invector.ItemManager.vItemManager) CityLoadData()
	{
		// Tagged "Player" with labels and a vItemManager, the setup the store and equip calls look
		// for.
		LoadData load = Sleeping<LoadData>("Player", null, "Player");
		load.id = Label("Id", load.gameObject);
		load.name = Label("Name", load.gameObject);
		load.gold = Label("Gold", load.gameObject);
		var items = With<vItemManager>(load.gameObject);
		load.gameObject.SetActive(true);
		return (load, items);
	}

	[Fact]
	public void J7_Store_adds_unowned_items_and_ammo_for_owned_weapons()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		profile.storeitems = new[] { "10", "16", "11", "28", "20" }.ToDictionary(k => k, k => "100");
		profile.playeritems = new System.Collections.Generic.Dictionary<string, string> { ["a"] = "10", ["b"] = "16", ["c"] = "11", ["d"] = "28" };
		// Stats under keys 14 and 13 give the amounts 30 and 45 for the first and third entries
		// the store adds.
		profile.playerstats["14"] = "30";
		profile.playerstats["13"] = "45";
		var (load, items) = CityLoadData();

		load.OnClickStore();

		// Items 10, 16, 11 and 28 are owned, so the store adds entries 14, 18 and 13 for them.
		// Entry 18 gets 1 because no stat gives its amount. Item 20 is not owned, so it is added
		// as itself with 1.
		Assert.Equal(new[] { "14:30", "18:1", "13:45", "20:1" }, items.items.Select(i => i.id + ":" + i.amount));
		load.OnClickEquip();
		// Equip adds every owned item id to the item manager.
		Assert.True(items.ContainItem(10) && items.ContainItem(16) && items.ContainItem(11) && items.ContainItem(28));
		load.OnClickTutorailStore();
		// The tutorial store adds one more of item 10, taking it to 2.
		Assert.Equal(2, items.items.First(i => i.id == 10).amount);
	}

	[Fact]
	public void J7_Equip_without_owned_items_shows_the_empty_text()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		var (load, items) = CityLoadData();
		InventoryItemsHandler handler = Obj("Pause").AddComponent<InventoryItemsHandler>();
		handler.emptytext = Obj("Empty", active: false);
		Engine.Frame();

		// With no owned items the empty text shows.
		handler.OnClickEquip();
		Assert.True(handler.emptytext.activeSelf);

		profile.playeritems["x"] = "12";
		handler.OnClickEquip();
		// Owning item 12 hides the empty text and puts 12 in the item manager.
		Assert.True(!handler.emptytext.activeSelf && items.ContainItem(12));
	}
}

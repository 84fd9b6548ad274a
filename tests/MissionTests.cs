/*
 * Drives the mission flow through scene objects. It covers the briefing video and typed mission
 * text, the checkpoint that raises MissionSystemHandler.currentlevel and keeps it across a fresh
 * start, the four hacking question groups, the robber chase with its timer, completion once
 * enemies are gone, the car arrow, and the achievements with their gold. Helpers build components
 * through Sleeping and wire their fields, and only then call SetActive(true). Time moves only
 * through Engine.Run and Engine.Frame, so each assertion is tied to a known elapsed time. Several
 * tests read static values such as currentlevel without setting them first and expect them at 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>The briefing: MissionSystemHandler handing its level to the video player.</summary>
	static (MissionSystemHandler, VideoPlayerHandler) Briefing()
	{
		VideoPlayerHandler video = Sleeping<VideoPlayerHandler>("Video");
		With<VideoPlayer>(video.gameObject);
		// The clip array is indexed by level, so currentlevel 1 selects "level 1". J15 expects
		// that clip to have finished within 1.1 seconds, while the intro and level 2 entries play
		// longer.
		video.clips = new[] { new VideoClip("intro", 5), new VideoClip("level 1", 1), new VideoClip("level 2", 5) };
		MissionSystemHandler missions = Sleeping<MissionSystemHandler>("Missions");
		// The handler gets the video's GameObject, not the component, so the VideoPlayer must sit
		// on the same object as VideoPlayerHandler, as With does just above.
		missions.VideoPlayer = video.gameObject;
		return (missions, video);
	}

	static GameObject Car(Vector3 position)
	{
		// Tagged "Vehicle" with a Rigidbody and an AIVehicle whose status is Player, so trigger
		// and distance checks treat it as the car the player is in.
		GameObject car = Box("Car", position, "Vehicle");
		car.AddComponent<Rigidbody>();
		car.AddComponent<AIVehicle>().vehicleStatus = VehicleStatus.Player;
		return car;
	}

	[Fact]
	public void J15_Briefing_plays_the_level_clip_and_types_the_mission_text()
	{
		// Set before Briefing and before activation, so the handler picks clip index 1 when it
		// wakes.
		MissionSystemHandler.currentlevel = 1;
		var (missions, video) = Briefing();
		MissionTextHandler text = Sleeping<MissionTextHandler>("Mission Text");
		Text shown = With<Text>(text.gameObject);
		With<TypeOutScript>(text.gameObject);
		text.mission_text = new[] { "zero", "go to the bank", "two" };
		missions.gameObject.SetActive(true);
		text.gameObject.SetActive(true);

		// Activating the missions object starts the level clip and switches the missions object
		// itself off.
		Assert.Equal(("level 1", false), (video.GetComponent<VideoPlayer>().clip.name, missions.gameObject.activeSelf));
		Assert.True(video.gameObject.activeSelf && video.GetComponent<VideoPlayer>().isPlaying);
		// At 1.1 s the video has closed, but no character has been typed yet.
		Engine.Run(1.1f);
		Assert.Equal((false, ""), (video.gameObject.activeSelf, shown.text));
		// By 2.6 s in total the whole mission line for index 1 has been typed out.
		Engine.Run(1.5f);
		Assert.Equal("go to the bank", shown.text);
		// Turning the text object off and on clears it and restarts the typing, so one second
		// later it is still empty.
		text.gameObject.SetActive(false);
		text.gameObject.SetActive(true);
		Engine.Run(1f);
		Assert.Equal("", shown.text);
	}

	[Fact]
	public void J16_Checkpoint_on_foot_advances_the_level_which_survives_a_new_start()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		var (missions, video) = Briefing();
		CheckPointHandler checkpoint = Sleeping<CheckPointHandler>("CheckPoint");
		checkpoint.transform.position = new Vector3(0, 0, 10);
		With<BoxCollider>(checkpoint.gameObject).isTrigger = true;
		(checkpoint.missionsystemhandler, checkpoint.getout) = (missions.gameObject, Obj("Get Out", active: false));
		checkpoint.gameObject.SetActive(true);
		// The car sits on the checkpoint and the player stands 15 units away. The first run must
		// only show the get-out prompt and must leave the level at 0.
		GameObject car = Car(new Vector3(0, 0, 10)), player = Box("Player", new Vector3(0, 0, -5), "Player");
		Engine.Run(0.1f);
		Assert.Equal((true, 0), (checkpoint.getout.activeSelf, MissionSystemHandler.currentlevel));

		// Car moved off and player placed on the checkpoint, which counts as arriving on foot. The
		// level becomes 1, the checkpoint switches off and the video opens on clip 1.
		car.transform.position = new Vector3(50, 0, 0);
		player.transform.position = new Vector3(0, 0, 10);
		Engine.Run(0.1f);
		Assert.Equal((1, false, true, 1), (MissionSystemHandler.currentlevel, checkpoint.gameObject.activeSelf, video.gameObject.activeSelf, video.clipnumber));

		// Saves the profile, resets the engine and zeroes the static level. The second StartGame
		// can only get level 1 back from the data saved under folder.
		profile.SaveWithOutLoadingScene();
		Engine.Reset();
		MissionSystemHandler.currentlevel = 0;
		Application.persistentDataPath = folder;
		StartGame();
		Assert.Equal(1, MissionSystemHandler.currentlevel);
	}

	/// <summary>Four question groups under one parent; group 0 shown.</summary>
	static HackingMissionHandler[] Hacking()
	{
		GameObject parent = Obj("Hacking"), briefing = Obj("Briefing", active: false);
		Text attempts = Label("Attempts", parent);
		Button finish = With<Button>(Obj("Finish", parent));
		var groups = new HackingMissionHandler[4];
		for (int i = 0; i < 4; i++)
		{
			// Child 0 of each group is the answer InputField and children 1 to 3 are the term
			// labels, the order Answer reads by index.
			groups[i] = Sleeping<HackingMissionHandler>("Group " + i, parent);
			With<InputField>(Obj("Answer", groups[i].gameObject));
			for (int k = 1; k <= 3; k++) Label("Term " + k, groups[i].gameObject);
			(groups[i].MSHGO, groups[i].AttemptsText, groups[i].MyParent, groups[i].FinishButton) = (briefing, attempts.gameObject, parent, finish);
		}
		// Every group holds the same array of all four groups, so any group can switch to another
		// or back to group 0.
		foreach (HackingMissionHandler g in groups) g.questionsgroups = groups.Select(x => x.gameObject).ToArray();
		groups[0].gameObject.SetActive(true);
		// One frame lets group 0 fill its term labels before Answer parses them.
		Engine.Frame();
		return groups;
	}

	static void Answer(HackingMissionHandler group, bool right)
	{
		// Parses the integer shown in the label at child index i.
		int Term(int i) => int.Parse(group.transform.GetChild(i).GetComponent<Text>().text);
		// a is the label at child 3 and c the one at child 1. With labels 8, 6, 4 at children 1 to
		// 3, a=4, b=6 and c=8.
		int a = Term(3), b = Term(2), c = Term(1);
		// Equal steps mean an arithmetic series: 8,6,4 gives 8+2=10. Otherwise the series is taken
		// as geometric: children 12,6,3 give a=3, b=6, c=12, so 12*6/3=24.
		int next = c - b == b - a ? c + (c - b) : c * b / a;
		// A wrong answer is the right value plus one, which can never match.
		group.transform.GetChild(0).GetComponent<InputField>().text = (right ? next : next + 1).ToString();
		group.CheckAnswer();
		Engine.Frame();
	}

	[Fact]
	public void J17_Four_right_answers_advance_the_level()
	{
		HackingMissionHandler[] groups = Hacking();
		// After three right answers the finish button is still disabled and the fourth group is
		// the one shown.
		for (int i = 0; i < 3; i++) Answer(groups[i], true);
		Assert.True(!groups[0].FinishButton.interactable && groups[3].gameObject.activeSelf);
		Answer(groups[3], true);
		Assert.True(groups[0].FinishButton.interactable);
		// With four right answers GoSignIn raises the level to 1, hides the hacking parent and
		// shows the briefing object.
		groups[3].GoSignIn();

		Assert.Equal((1, false, true), (MissionSystemHandler.currentlevel, groups[0].MyParent.activeSelf, groups[0].MSHGO.activeSelf));
	}

	[Fact]
	public void J17_A_wrong_answer_retries_while_chances_remain_then_goes_back_to_the_briefing()
	{
		HackingMissionHandler[] groups = Hacking();
		// A single chance, which the wrong answer on group 0 uses up.
		MissionSystemHandler.RemainingChances = 1;
		Answer(groups[0], false);
		for (int i = 1; i < 4; i++) Answer(groups[i], true);
		groups[3].GoSignIn();

		// After the round with one miss, the attempts label reads 0, only group 0 is visible, and
		// both hacking counters are back at 0 with the parent still open.
		Assert.Equal("Attempts Remain : 0", groups[0].AttemptsText.GetComponent<Text>().text);
		Assert.Equal(new[] { true, false, false, false }, groups.Select(g => g.gameObject.activeSelf));
		Assert.Equal((0, 0, true), (MissionSystemHandler.HackingCounter, MissionSystemHandler.HackingRightAnswers, groups[0].MyParent.activeSelf));
		// With no chances left GoSignIn goes back to the briefing and leaves the level at 0.
		groups[0].GoSignIn();
		Assert.Equal((0, false, true), (MissionSystemHandler.currentlevel, groups[0].MyParent.activeSelf, groups[0].MSHGO.activeSelf));
	}

	[Fact]
	public void J18_Robber_car_loses_health_to_hits_and_its_end_advances_the_level()
	{
		var (missions, video) = Briefing();
		missions.gameObject.SetActive(true);
		video.gameObject.SetActive(false);
		// The timer is tagged "Timer" and nested under the mission UI, so it is hidden along with
		// that UI at the end.
		GameObject ui = Obj("Mission UI"), timer = Obj("Timer", Obj("Panel", ui), "Timer");
		Box("Player", new Vector3(0, 0, -50), "Player");
		// The car starts 145 units from the robber at the origin; the player stands well away at z
		// -50.
		GameObject car = Car(new Vector3(0, 0, 145));
		Robber_PoliceCar robber = Sleeping<Robber_PoliceCar>("Robber");
		With<BoxCollider>(robber.gameObject);
		With<Rigidbody>(robber.gameObject);
		(robber.health, robber.SmokeAfter, robber.FireAfter) = (25, 20, 10);
		(robber.Smoke, robber.Fire, robber.Gun) = (Obj("Smoke", robber.gameObject, active: false), Obj("Fire", robber.gameObject, active: false), Obj("Gun", robber.gameObject));
		PoliceCarGunFocus gun = With<PoliceCarGunFocus>(robber.Gun);
		robber.gameObject.SetActive(true);
		Engine.Frame();
		// At 145 units neither the gun nor the timer is on.
		Assert.False(gun.enabled || timer.activeSelf);
		car.transform.position = new Vector3(0, 0, 160);
		Engine.Frame();
		// At 160 units the timer comes on.
		Assert.True(timer.activeSelf);
		car.transform.position = new Vector3(0, 0, 5);
		Engine.Frame();
		// At 5 units the gun focuses on the car and the timer goes off.
		Assert.True(gun.enabled && !timer.activeSelf);

		// Health 25 falls to 15, which is below SmokeAfter 20 but not yet at FireAfter 10, so
		// there is smoke and no fire.
		robber.SendMessage("Damage", 10);
		Engine.Frame();
		Assert.True(robber.Smoke.activeSelf && !robber.Fire.activeSelf);
		// Half a unit away the car is in contact. Health drops from 15 to 5 and fire starts.
		car.transform.position = new Vector3(0, 0, 0.5f);
		Engine.Run(0.05f);
		Assert.Equal((5, true), (robber.health, robber.Fire.activeSelf));
		// The timer is switched back on so the test can see the robber's end close the whole
		// mission UI.
		timer.SetActive(true);
		// Damage 6 takes health 5 below zero. The level becomes 1, the briefing video shows, the
		// mission UI hides and the robber object is destroyed.
		robber.SendMessage("Damage", 6);
		Engine.Run(0.05f);
		Assert.Equal((1, true, false), (MissionSystemHandler.currentlevel, video.gameObject.activeSelf, ui.activeSelf));
		Assert.False(robber);
	}

	[Fact]
	public void J18_Timer_drains_over_its_wait_and_ends_in_game_over()
	{
		GameObject mission = Obj("Mission UI");
		Timer timer = Sleeping<Timer>("Clock", Obj("Panel", mission));
		(timer.cooldown, timer.value, timer.GameOver) = (With<Image>(Obj("Fill")), Label("Seconds", timer.gameObject), Obj("Game Over", active: false));
		(timer.coolingDown, timer.waitTime) = (true, 2f);
		timer.gameObject.SetActive(true);
		Engine.Run(1f);
		// Halfway through the wait the fill is about one half and the label shows the whole
		// seconds left.
		Assert.InRange(timer.cooldown.fillAmount, 0.48f, 0.52f);
		Assert.Equal(("1", true), (timer.value.text, mission.activeSelf));
		// Re-enabling does not restart the countdown: a frame later the label already reads 0.
		timer.gameObject.SetActive(false);
		timer.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal("0", timer.value.text);
		// Once the wait runs out, the mission UI closes and the game-over object shows.
		Engine.Run(1.1f);
		Assert.Equal((false, true), (mission.activeSelf, timer.GameOver.activeSelf));
	}

	[Fact]
	public void J19_Missions_complete_when_enemies_and_turrets_are_gone()
	{
		MissionsCompleted done = Sleeping<MissionsCompleted>("Missions Completed");
		(done.enemeies, done.turruts, done.levelsComplete) = (Obj("Enemies"), Obj("Turrets"), Obj("Complete", active: false));
		GameObject enemy = Obj("Enemy", done.enemeies);
		done.gameObject.SetActive(true);
		Engine.Frame();
		Assert.False(done.levelsComplete.activeSelf);
		// Destroying the last enemy is enough to show the completion object within 0.05 s.
		Object.Destroy(enemy);
		Engine.Run(0.05f);
		Assert.True(done.levelsComplete.activeSelf);
	}

	static (CarArrowHandler, GameObject) Arrow()
	{
		GameObject player = Obj("Player", null, "Player");
		// The player starts 3 units up with random placement disabled; J20 checks whether the
		// arrow turns it on.
		player.transform.position = new Vector3(500, 3, 500);
		With<PlayerRandomPosition>(player).enabled = false;
		CarArrowHandler arrow = Sleeping<CarArrowHandler>("Car Arrow");
		arrow.Player = player;
		arrow.gameObject.SetActive(true);
		Engine.Frame();
		return (arrow, player);
	}

	[Fact]
	public void J20_Outside_the_car_levels_the_player_is_placed_at_random_and_the_arrow_goes()
	{
		(MissionSystemHandler.currentlevel, MissionSystemHandler.levelsystem) = (3, true);
		var (arrow, player) = Arrow();
		// At level 3 the arrow removes itself. The player is dropped to y 0 within 100 units of
		// the start.
		Assert.Equal((false, 0f), ((bool)arrow, player.transform.position.y));
		Assert.InRange(Vector3.Distance(player.transform.position, new Vector3(500, 0, 500)), 0f, 100f);
	}

	[Fact]
	public void J20_In_a_car_level_the_arrow_stays_until_the_player_boards()
	{
		// currentlevel is left at its starting value, which the arrow treats as a car level.
		MissionSystemHandler.levelsystem = true;
		var (arrow, player) = Arrow();
		Assert.True(arrow);
		// Parenting the player under a car counts as boarding. The arrow then goes, and random
		// placement stays off.
		player.transform.SetParent(Obj("Car").transform);
		Engine.Frame();
		Assert.False(arrow || player.GetComponent<PlayerRandomPosition>().enabled);
	}

	/// <summary>The achievements root: child 0 the counter (count text, hint), child 1 the popup.</summary>
	static AchievementsHandler Achievements()
	{
		AchievementsHandler handler = Sleeping<AchievementsHandler>("Achievements");
		// Child 0 is the counter, holding the Count label at index 0 and the Hint. Popup is child
		// 1, with Loading at its index 0. The Route achievement becomes child 2.
		GameObject counter = Obj("Counter", handler.gameObject);
		Label("Count", counter);
		Obj("Hint", counter);
		Obj("Loading", Obj("Popup", handler.gameObject), active: false);
		handler.PlayerAchievements = new[] { Obj("Runner", active: false), Obj("Jumper", active: false) };
		handler.VehicleAchievements = new[] { Obj("Route", handler.gameObject, active: false), Obj("Kills", active: false) };
		handler.gameObject.SetActive(true);
		return handler;
	}

	static GameObject Pickup(AchievementsHandler handler, string name)
	{
		// The holder wraps the trigger point, and the tests expect the holder to deactivate once
		// the pickup is taken.
		GameObject holder = Obj("Pickup", handler.gameObject), point = Obj(name, holder);
		point.transform.position = new Vector3(0, 0, 5);
		point.AddComponent<BoxCollider>().isTrigger = true;
		point.AddComponent<AchievementPointHandler>();
		return holder;
	}

	[Fact]
	public void J21_Player_pickup_shows_a_random_achievement_after_two_seconds()
	{
		AchievementsHandler handler = Achievements();
		GameObject pickup = Pickup(handler, "Star");
		Box("Player", new Vector3(0, 0, 5), "Player");
		// After one second the pickup is gone and the loading popup shows, but no achievement yet.
		Engine.Run(1f);
		Assert.True(!pickup.activeSelf && handler.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.DoesNotContain(handler.PlayerAchievements, a => a.activeSelf);
		// Past the two second mark exactly one of the two player achievements is active.
		Engine.Run(1.1f);
		Assert.Single(handler.PlayerAchievements, a => a.activeSelf);
	}

	[Fact]
	public void J21_Vehicle_route_counts_fourteen_checkpoints_and_the_last_pays_fifty_gold()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		AchievementsHandler handler = Achievements();
		GameObject route = Obj("Points Route", handler.VehicleAchievements[0]);
		var points = Enumerable.Range(0, 14).Select(i => Sleeping<AchievementsCheckPoints>("Check " + i, route)).ToArray();
		for (int i = 0; i < 14; i++)
		{
			// Points are 10 units apart from z 20 to z 150. Each links to the next and the last
			// links to null.
			points[i].transform.position = new Vector3(0, 0, 20 + 10 * i);
			With<BoxCollider>(points[i].gameObject).isTrigger = true;
			points[i].NextPoint = i < 13 ? points[i + 1].gameObject : null;
		}
		// Only the first point starts active; the rest wait to be reached in turn.
		points[0].gameObject.SetActive(true);
		GameObject pickup = Pickup(handler, "Points"), car = Car(new Vector3(0, 0, 5));
		// The car on the pickup opens the Route achievement, which needs all 14 checkpoints.
		Engine.Run(2.1f);
		Assert.Equal((14, true, false), (AchievementsHandler.CheckpointNo, handler.VehicleAchievements[0].activeSelf, pickup.activeSelf));

		Text count = handler.transform.GetChild(0).GetChild(0).GetComponent<Text>();
		for (int i = 0; i < 14; i++)
		{
			// Each step moves the car onto the next point. After the first, the counter reads 13
			// remaining.
			car.transform.position = points[i].transform.position;
			Engine.Run(0.05f);
			if (i == 0) Assert.Equal("CheckPoints : 13", count.text);
		}
		// Passing the last point brings the count to 0, hides the counter and stores 50 gold.
		Assert.Equal((0, false, 50), (AchievementsHandler.CheckpointNo, handler.transform.GetChild(0).gameObject.activeSelf, PlayerPrefs.GetInt("gold")));
	}

	[Fact]
	public void J21_Killing_people_pays_fifty_gold_once_the_target_is_reached()
	{
		// Saved stats already hold 40 kills before the profile loads.
		PlayerPrefs.SetString("playerstats", "peoplekilled=40");
		PlayfabFacebookAuthExample profile = StartGame();
		AchievementsHandler handler = Achievements();
		GameObject kills = Obj("Kill People", Obj("Holder", handler.gameObject), active: false);
		kills.AddComponent<KillingPeopleAchiement>();
		kills.SetActive(true);
		Engine.Frame();

		Text count = handler.transform.GetChild(0).GetChild(0).GetComponent<Text>();
		// The target comes from the counter label and is expected between 10 and 19.
		int target = int.Parse(count.text.Replace("Kills : ", ""));
		Assert.InRange(target, 10, 19);
		LoadData panel = Object.FindObjectOfType<LoadData>();
		// One kill short of the target leaves "Kills : 1" and pays nothing.
		for (int i = 1; i < target; i++) panel.OnAddKills();
		Engine.Frame();
		Assert.Equal(("Kills : 1", 0), (count.text, profile.gold));
		// The final kill pays 50 gold and switches the achievement object off.
		panel.OnAddKills();
		Engine.Frame();
		Assert.Equal((50, false), (profile.gold, kills.activeSelf));
	}
}

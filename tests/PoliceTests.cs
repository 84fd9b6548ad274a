/*
 * Covers the police and combat systems. These include wanted stars and helicopters, the chasing
 * police car and its gun, player damage and death, people and vehicles taking damage and their
 * rewards, world objects that spawn or go away on time, and the idle dance, swipe turn and car
 * radio. Helpers build a player with AITakeDamage and a vThirdPersonController, and a helicopter
 * whose behaviours start disabled. Each test sets PlayerWantedLevelHandler.wantedlevel or sends
 * "Damage" messages, advances Engine time and checks health, activity and counts. Static counters
 * such as AIContoller.manager.currentHumans are set through a fresh AIContoller before use.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PoliceTests : GameTest
{
	static vThirdPersonController Player(Vector3 at)
	{
		GameObject player = Box("Player", at, "Player");
		// The damage image starts hidden; J28 expects it to show after a hit.
		player.AddComponent<AITakeDamage>().damageimage = Obj("Damage Image", active: false);
		return player.AddComponent<vThirdPersonController>();
	}

	static GameObject PoliceHeli(string name)
	{
		GameObject heli = Obj(name);
		heli.AddComponent<Animator>();
		// AI, damage and audio start disabled, so only the wanted-level logic can wake the
		// helicopter.
		foreach (Behaviour b in new Behaviour[] { heli.AddComponent<PoliceHeliAI>(), heli.AddComponent<TakeDamageFromPlayer>(), heli.AddComponent<AudioSource>() }) b.enabled = false;
		Obj("Body", heli);
		// Lights are child 1, after Body. The tests read child 1 to see whether a helicopter has
		// been woken.
		Obj("Lights", heli, active: false);
		return heli;
	}

	[Fact]
	public void J27_Wanted_level_lights_stars_and_wakes_the_helicopters_which_rise_follow_and_fire()
	{
		vThirdPersonController player = Player(Vector3.zero);
		PlayerWantedLevelHandler wanted = player.gameObject.AddComponent<PlayerWantedLevelHandler>();
		wanted.WantedStarsParent = Obj("Stars");
		// Five stars, each lit or unlit according to the wanted level.
		for (int i = 0; i < 5; i++) Obj("Star", wanted.WantedStarsParent);
		(wanted.Heli, GameObject early) = (PoliceHeli("Heli"), PoliceHeli("Early Heli"));
		early.AddComponent<PoliceHeliActivator>();
		AIHeliFiring gun = Obj("Heli Gun").AddComponent<AIHeliFiring>();
		(gun.transform.position, gun.FireRate) = (new Vector3(0, 0, -5), 25);
		Engine.Frame();
		// Level 7 lights two stars and turns on the early helicopter's lights, but the main
		// helicopter's AI stays off.
		PlayerWantedLevelHandler.wantedlevel = 7;
		Engine.Frame();

		Assert.Equal(new[] { true, true, false, false, false }, wanted.WantedStarsParent.transform.Cast<Transform>().Select(s => s.gameObject.activeSelf));
		Assert.True(early.transform.GetChild(1).gameObject.activeSelf && !wanted.Heli.GetComponent<PoliceHeliAI>().enabled);
		// Level 10 wakes the main helicopter: its lights and AI come on.
		PlayerWantedLevelHandler.wantedlevel = 10;
		Engine.Frame();
		Assert.True(wanted.Heli.transform.GetChild(1).gameObject.activeSelf && wanted.Heli.GetComponent<PoliceHeliAI>().enabled);
		float health = player.currentHealth;
		Engine.Run(0.5f);
		// Half a second of helicopter fire costs the player exactly 5 health.
		Assert.Equal(health - 5, player.currentHealth);
		Engine.Run(4.7f);
		// After the further 4.7 s the helicopter has settled at (-10, 10, -10).
		Assert.Equal(new Vector3(-10, 10, -10), wanted.Heli.transform.position);

		PoliceHeliPointHandler point = Sleeping<PoliceHeliPointHandler>("Heli Point");
		point.Heli = wanted.Heli;
		point.gameObject.SetActive(true);
		Engine.Run(0.05f);
		// The heli point takes the helicopter as its only child and clears the wanted level.
		Assert.Equal((0, point.transform, 1), (PlayerWantedLevelHandler.wantedlevel, wanted.Heli.transform.parent, point.transform.childCount));
	}

	[Fact]
	public void J27_Police_car_chases_a_wanted_player_and_its_gun_hits_every_FireRate_frames()
	{
		// The manager starts with 5 humans so the police spawn's removal can be counted.
		Obj("Traffic").AddComponent<AIContoller>().currentHumans = 5;
		Obj("PolicePoint");
		vThirdPersonController player = Player(Vector3.zero);
		GameObject car = Box("Police", new Vector3(0, 0, 8), "Vehicle", true);
		// Stretched to 12 units along z, so its bounds reach the player.
		car.transform.localScale = new Vector3(1, 1, 12);
		foreach (System.Type part in new[] { typeof(AIVehicle), typeof(VehicleControl), typeof(CarComponents), typeof(PoliceCarAI) }) car.AddComponent(part);
		// Seven plain children follow the gun's sibling slots, for code that reads parts by index.
		for (int i = 0; i < 7; i++) Obj("Part", car);
		PoliceCarGunFocus gun = Obj("Gun", car).AddComponent<PoliceCarGunFocus>();
		(gun.enabled, gun.FireRate) = (false, 10);
		Engine.Frame();
		PlayerWantedLevelHandler.wantedlevel = 1;
		player.transform.position = new Vector3(0, 0, 3);
		// After 7 s of chasing, the car stops 1.9 to 2 units from the player. Its gun is enabled
		// and its AIVehicle is off.
		Engine.Run(7f);

		Assert.InRange(Vector3.Distance(car.transform.position, player.transform.position), 1.9f, 2f);
		Assert.True(gun.enabled && !car.GetComponent<AIVehicle>().enabled);
		float health = player.currentHealth;
		Engine.Run(1f);
		// One second of the gun's fire at FireRate 10 costs exactly 6 health.
		Assert.Equal(health - 6, player.currentHealth);
		// With the player inactive the gun must keep running without throwing.
		player.gameObject.SetActive(false);
		Engine.Frame();
		NoExceptions();

		PlayerWantedLevelHandler.wantedlevel = 0;
		GameObject spawned = Obj("Police Man");
		spawned.AddComponent<PoliceHandler>();
		// With wanted level 0 a spawned police man removes himself and lowers currentHumans from 5
		// to 4.
		Engine.Frame();
		Assert.Equal((false, 4), ((bool)spawned, AIContoller.manager.currentHumans));
	}

	[Fact]
	public void J28_Damage_lowers_health_and_death_shows_game_over_after_two_seconds()
	{
		vThirdPersonController player = Player(Vector3.zero);
		player.gameObject.AddComponent<CheckPlayerDeath>();
		GameObject canvas = Obj("Canvas");
		// Seven panels; index 6, inactive, is the one death must show.
		for (int i = 0; i < 7; i++) Obj("Panel " + i, canvas, active: i != 6);

		player.SendMessage("Damage", 60);
		// One hit of 60 leaves health at 40 and shows the damage image.
		Assert.Equal((40f, true), (player.currentHealth, player.GetComponent<AITakeDamage>().damageimage.activeSelf));
		player.SendMessage("Damage", 60);
		// The second hit kills. Game over is still hidden at 1.9 s and shown by 2.1 s.
		Engine.Run(1.9f);
		Assert.False(canvas.transform.GetChild(6).gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(canvas.transform.GetChild(6).gameObject.activeSelf);
	}

	[Fact]
	public void J29_People_shoot_back_flee_and_die_by_health_and_NPCs_count_their_death()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		Obj("Traffic").AddComponent<AIContoller>().currentHumans = 5;
		Player(new Vector3(0, 0, 10));
		TakeDamageFromPlayer human = Sleeping<TakeDamageFromPlayer>("Human", null, "Human");
		(human.RunAfter, human.Gun, human.DestroyComponents) = (30, Obj("Gun", human.gameObject), new[] { "NavMeshAgent" });
		Animator anim = With<Animator>(human.gameObject);
		NavMeshAgent agent = With<NavMeshAgent>(human.gameObject);
		human.gameObject.SetActive(true);
		Engine.Frame();

		human.SendMessage("Damage", 40);
		Engine.Frame();
		// The first hit makes the person turn and shoot: Shot is set, the gun is out and the agent
		// is stopped.
		Assert.Equal((true, true, 0f), (anim.GetBool("Shot"), human.Gun.activeSelf, agent.speed));
		human.SendMessage("Damage", 40);
		Engine.Frame();
		// The second hit makes them flee: the gun is put away, Forward is 1 and agent speed is 2.
		Assert.Equal((false, false, 1f, 2f), (anim.GetBool("Shot"), human.Gun.activeSelf, anim.GetFloat("Forward"), agent.speed));
		human.SendMessage("Damage", 25);
		Engine.Frame();
		// The third hit kills: Died is set and the NavMeshAgent is removed.
		Assert.True(anim.GetBool("Died") && !human.GetComponent<NavMeshAgent>());

		NPCdied npc = Sleeping<NPCdied>("Walker");
		(npc.HealthBar, npc.Reward) = (Obj("Bar", npc.gameObject, active: false), Obj("Cash", Scenes.Make("Prefabs")));
		v_AIController ai = With<v_AIController>(npc.gameObject);
		npc.gameObject.SetActive(true);
		// Health above zero shows the health bar.
		ai.currentHealth = 50;
		Engine.Frame();
		Assert.True(npc.HealthBar.activeSelf);
		ai.currentHealth = 0;
		// About 3.2 s after health reaches 0, the walker is gone, the kill stat reads 2 and
		// currentHumans drops to 4.
		Engine.Run(2.9f);
		Engine.Frame(0.3f);
		Assert.Equal((false, "2", 4), ((bool)npc, profile.playerstats["peoplekilled"], AIContoller.manager.currentHumans));
		// The cash reward is dropped half a unit below the ground.
		Assert.Equal(-0.5f, GameObject.Find("Cash(Clone)").transform.position.y);
	}

	[Fact]
	public void J29_Vehicles_smoke_burn_and_are_destroyed_once_and_contacts_cost_as_coded()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		GameObject prefabs = Scenes.Make("Prefabs");
		TakeDamageFromPlayer car = Sleeping<TakeDamageFromPlayer>("Car", null, "Vehicle");
		(car.SmokeAfter, car.FireAfter, car.Explosion, car.Destroyed) = (60, 30, Obj("Boom", prefabs, "Boom"), Obj("Wreck", prefabs, "Wreck"));
		(car.Smoke, car.Fire) = (Obj("Smoke", car.gameObject, active: false), Obj("Fire", car.gameObject, active: false));
		car.gameObject.SetActive(true);
		Engine.Frame();

		car.SendMessage("Damage", 50);
		Engine.Frame();
		// Damage 50 brings smoke but not fire.
		Assert.True(car.Smoke.activeSelf && !car.Fire.activeSelf);
		car.SendMessage("Damage", 71);
		Engine.Run(0.5f);
		// A further 71 sets fire and counts one destroyed car. The scene then holds one object
		// tagged Wreck and two tagged Boom.
		Assert.Equal((true, "1", 1, 2), (car.Fire.activeSelf, profile.playerstats["carsdestroyed"], GameObject.FindGameObjectsWithTag("Wreck").Length, GameObject.FindGameObjectsWithTag("Boom").Length));
		// The wreck is turned to a yaw of 270 degrees, within one degree.
		Assert.Equal(270f, GameObject.FindGameObjectWithTag("Wreck").transform.eulerAngles.y, 1);
		Engine.Run(2f);
		// The burning car is destroyed within the next two seconds.
		Assert.False(car);

		var (a, b, tank, man) = (Box("A", new Vector3(0, 0, 5), "Vehicle"), Box("B", new Vector3(0, 0, 8), "Vehicle"), Box("Tank", new Vector3(9, 0, 0), "Tank"), Box("Man", new Vector3(12, 0, 0), "Human"));
		man.AddComponent<Animator>();
		foreach (GameObject g in new[] { a, b, tank, man })
		{
			g.AddComponent<Rigidbody>();
			g.AddComponent<TakeDamageFromPlayer>().DestroyComponents = new string[0];
		}
		Engine.Frame();
		// b moves to half a unit from a, and the man to half a unit from the tank, so both pairs
		// touch.
		b.transform.position = new Vector3(0, 0, 5.5f);
		man.transform.position = new Vector3(9.5f, 0, 0);
		Engine.Run(0.05f);
		// Each car loses 10 from contact, ending at 90, while the man touching the tank ends at
		// -1.
		Assert.Equal(new[] { 90, 90, -1 }, new[] { a, b, man }.Select(g => g.GetComponent<TakeDamageFromPlayer>().health));
	}

	[Fact]
	public void J30_World_objects_spawn_near_and_go_on_time()
	{
		GameObject player = Obj("Player", null, "Player"), prefabs = Scenes.Make("Prefabs"), chest = Obj("Chest"), timed = Obj("Smoke");
		player.transform.position = new Vector3(100, 0, 0);
		CharacterSpawner spawner = Sleeping<CharacterSpawner>("Spawner");
		(spawner.characters, spawner.clearDistance) = (new[] { Obj("Walker", prefabs) }, 20);
		DestorySelf self = Sleeping<DestorySelf>("Debris");
		(self.Reward, self.destoryTime, self.transform.position) = (Obj("Coin", prefabs), 1, new Vector3(0, 3, 0));
		AutoDeactivate hint = Sleeping<AutoDeactivate>("Hint");
		hint.time = 0.5f;
		timed.AddComponent<UnityStandardAssets.Utility.TimedObjectDestructor>();
		Obj("Lid", chest).AddComponent<OnDestroyChest>();
		NavMeshAgent agent = With<NavMeshAgent>(Obj("Guard"));
		agent.gameObject.AddComponent<NavMeshStop>();
		foreach (Component c in new Component[] { spawner, self, hint }) c.gameObject.SetActive(true);
		Engine.Frame();

		// With the player 100 units away nothing spawns, and NavMeshStop has already stopped the
		// agent.
		Assert.True(agent.isStopped && !GameObject.Find("Walker(Clone)"));
		player.transform.position = new Vector3(10, 0, 0);
		Engine.Frame();
		// At 10 units a walker spawns at the spawner's origin.
		Assert.Equal(Vector3.zero, GameObject.Find("Walker(Clone)").transform.position);
		// The debris's coin appears half a unit below the debris, at y 2.5.
		Assert.Equal(2.5f, GameObject.Find("Coin(Clone)").transform.position.y);
		player.transform.position = new Vector3(31, 0, 0);
		// Destroying the lid takes the chest with it. The player at 31 units is past the clear
		// distance.
		Object.Destroy(chest.transform.GetChild(0).gameObject);
		Engine.Run(0.6f);
		// By 0.6 s the walker is cleared, the chest is gone and the hint has switched off after
		// its 0.5 s.
		Assert.False(GameObject.Find("Walker(Clone)") || chest || hint.gameObject.activeSelf);
		Assert.True(self && timed);
		Engine.Run(0.5f);
		// Debris and the timed smoke are both gone by 1.1 s.
		Assert.False(self || timed);
	}

	[Fact]
	public void J31_Idle_dance_swipe_turn_and_car_radio()
	{
		Animator anim = With<Animator>(Obj("Player"));
		anim.gameObject.AddComponent<Change_Animation>().idleTime = 0.5f;
		CarRadioHandler radio = Sleeping<CarRadioHandler>("Radio");
		// One-second clips: 44100 samples at 44100 Hz.
		radio.radioclips = new[] { AudioClip.Create("a", 44100, 1, 44100, false), AudioClip.Create("b", 44100, 1, 44100, false) };
		AudioSource speaker = With<AudioSource>(radio.gameObject);
		radio.gameObject.SetActive(true);
		SwipeRotate turntable = Obj("Showroom").AddComponent<SwipeRotate>();
		// A held swipe of 20 pixels per frame turns the showroom.
		Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(20, 0) });
		Engine.Run(0.4f);

		Assert.True(!anim.GetBool("Dance") && speaker.isPlaying);
		// Over 0.4 s the swipe has turned the showroom to 120 degrees, and the radio has started.
		Assert.Equal(120f, turntable.transform.eulerAngles.y, 1);
		Input.touches.Clear();
		Engine.Run(0.2f);
		// With no touch for the rest of the 0.5 s idle time, the dance flag is set.
		Assert.True(anim.GetBool("Dance"));
		Input.anyKeyDown = true;
		Engine.Run(0.1f);
		// A key press alone does not stop the dance.
		Assert.True(anim.GetBool("Dance"));
		anim.Play("Wave Hip Hop Dance");
		Engine.Run(0.1f);
		// Once the dance state plays, the flag is cleared.
		Assert.False(anim.GetBool("Dance"));
		Engine.Run(1f);
		// The radio is silent after its clip ends and plays again within five seconds.
		Assert.False(speaker.isPlaying);
		Engine.Run(5f);
		Assert.True(speaker.isPlaying);
	}
}

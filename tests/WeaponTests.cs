/*
 * Drives gameplay components through a simulated engine and checks their visible effects: saved
 * ammo totals and bullet purchases, weapon and button visibility, boarding cars, helicopters,
 * planes and dragons, and cameras or markers that track targets. Each test builds its scene from
 * named objects, advances time with Engine.Frame or Engine.Run, then asserts on positions, active
 * flags and stored values. The ammo tests share CityShooter, which loads a scene by build index
 * and returns the tagged player with a rifle already holding ten rounds of ammo id 14.
 */
using Invector.CharacterController;
using Ralrovik.InvectorAddons;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
	/// <summary>The city's player, holding a loaded rifle of ammo id 14.</summary>
	static vShooterManager CityShooter(int scene = 2)
	{
		// The list order fixes the indices: 2 is "Main City", the default, and 5 is "Arena", which
		// the unlimited-ammo test relies on.
		SceneManager.SetBuildList("Start", "Main Menu", "Main City", "Fantasy City", "Missions", "Arena");
		SceneManager.LoadScene(scene);
		Engine.Frame();
		vShooterManager shooter = With<vShooterManager>(GameObject.FindGameObjectWithTag("Player"));
		// The rifle is created under the player and set as the shooter's weapon; ammo id 14
		// matches the "14" key the tests read and write in playerstats.
		shooter.rWeapon = With<vShooterWeapon>(Obj("Rifle", shooter.gameObject));
		(shooter.rWeapon.ammoID, shooter.rWeapon.ammoCount) = (14, 10);
		return shooter;
	}

	[Fact]
	public void J22_Reserve_comes_from_the_saved_total_and_shooting_saves_it()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		// A saved total of 50 with a 10-round magazine should give a reserve of 50 - 10 = 40.
		profile.playerstats["14"] = "50";
		vShooterManager shooter = CityShooter();
		Obj("Ammo").AddComponent<AmmoHandler>();
		// The asserts come only after slightly more than one second of simulated time, the same
		// wait used in the other ammo tests.
		Engine.Run(1.1f);

		Assert.Equal((40, 10), (shooter.WeaponAmmo().count, shooter.rWeapon.ammoCount));
		(shooter.shooting, shooter.rWeapon.ammoCount) = (true, 7);
		Engine.Frame();
		Assert.Contains("14=47", PlayerPrefs.GetString("playerstats"));
		Assert.Equal((40, 7), (shooter.WeaponAmmo().count, shooter.rWeapon.ammoCount));
	}

	[Fact]
	public void J22_Build_index_five_has_unlimited_ammo()
	{
		StartGame();
		vShooterManager shooter = CityShooter(5);
		Obj("Ammo").AddComponent<AmmoHandler>();
		Engine.Run(1.1f);
		// With no saved total set, build index 5 still reports a reserve of 10000.
		Assert.Equal(10000, shooter.WeaponAmmo().count);
	}

	[Fact]
	public void J22_Buying_bullets_costs_gold_or_says_insufficient_funds_and_auto_reload_runs_once()
	{
		PlayfabFacebookAuthExample profile = StartGame();
		// Gold 40 against a price of 30 (id_14) allows exactly one purchase, leaving 10.
		profile.gold = 40;
		vShooterManager shooter = CityShooter();
		shooter.gameObject.AddComponent<vAutoReloadManager>();
		Obj("Ammo").AddComponent<AmmoHandler>();
		GameObject canvas = Obj("Canvas");
		// Five active children and a sixth inactive one; the message label sits under child index
		// 5.
		for (int i = 0; i < 6; i++) Obj("Child " + i, canvas, active: i < 5);
		Text message = Label("Message", canvas.transform.GetChild(5).gameObject);
		BuyBulletsInGP buy = Obj("Buy").AddComponent<BuyBulletsInGP>();
		buy.id_14 = 30;
		AimZoomButtonsActivator buttons = shooter.gameObject.AddComponent<AimZoomButtonsActivator>();
		(buttons.aim, buttons.buybullets) = (With<Button>(Obj("Aim")), With<Button>(Obj("Buy Bullets")));
		Engine.Frame();
		// With a loaded rifle the aim button shows and the buy button stays hidden.
		Assert.True(buttons.aim.gameObject.activeSelf && !buttons.buybullets.gameObject.activeSelf);

		// The magazine is emptied while the reserve is empty, then the reserve gets 3 rounds; the
		// magazine must stay at 0 because the auto reload runs only once for this state.
		shooter.rWeapon.ammoCount = 0;
		Engine.Run(0.1f);
		shooter.WeaponAmmo().count = 3;
		Engine.Run(0.1f);
		Assert.Equal(0, shooter.rWeapon.ammoCount);
		// An empty magazine that was not reloaded brings up the buy button.
		Assert.True(buttons.buybullets.gameObject.activeSelf);
		buy.OnClickBuy();
		// One purchase: gold 40 - 30 = 10, saved id 14 reads "25" and the magazine now holds the 3
		// reserve rounds.
		Assert.Equal(("25", 10, 3), (profile.playerstats["14"], profile.gold, shooter.rWeapon.ammoCount));
		Engine.Run(1.1f);
		buy.OnClickBuy();
		// With only 10 gold the second purchase fails and sets the message; after the 1.1 s wait
		// the reserve shows 15, which is 25 minus the 10 rounds in the magazine.
		Assert.Equal(("Insufficient Funds", "25", 10, 15, 10), (message.text, profile.playerstats["14"], profile.gold, shooter.WeaponAmmo().count, shooter.rWeapon.ammoCount));
		shooter.rWeapon = null;
		Engine.Frame();
		// Once the shooter has no weapon, the aim button is hidden.
		Assert.False(buttons.aim.gameObject.activeSelf);
	}

	[Fact]
	public void J23_Weapon_and_button_holders()
	{
		GameObject[] others = { Obj("Pistol"), Obj("Rocket") };
		ActiveWeaponHolderHandler holder = Sleeping<ActiveWeaponHolderHandler>("Rifle");
		holder.otherweapons = others;
		holder.gameObject.SetActive(true);
		// Enabling the rifle holder deactivates every weapon in its otherweapons list.
		Assert.False(others[0].activeSelf || others[1].activeSelf);

		TankShootBtnActivator inTank = Sleeping<TankShootBtnActivator>("Shoot"), onFoot = Sleeping<TankShootBtnActivator>("Shoot");
		(inTank.Player, onFoot.Player) = (Obj("Player", Obj("Tank", null, "Tank")), Obj("Walker"));
		inTank.gameObject.SetActive(true);
		onFoot.gameObject.SetActive(true);
		// Only the button whose Player sits under an object tagged "Tank" stays active; the other
		// deactivates itself.
		Assert.True(inTank.gameObject.activeSelf && !onFoot.gameObject.activeSelf);

		GameObject inventory = Obj("Inventory", null, "Inventory");
		InventoryButtonsActivator activator = Obj("Buttons").AddComponent<InventoryButtonsActivator>();
		// The inventory is still hidden at 0.5 s and shown by 1.1 s, after which the activator has
		// disabled itself.
		Engine.Run(0.5f);
		Assert.False(inventory.activeSelf);
		Engine.Run(0.6f);
		Assert.True(inventory.activeSelf && !activator.enabled);
	}

	/// <summary>
	/// Builds a tagged Player box with the Rigidbody and third-person controller that the boarding
	/// tests toggle and check.
	/// </summary>
	static GameObject Walker(Vector3 at)
	{
		GameObject player = Box("Player", at, "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<vThirdPersonController>();
		return player;
	}

	[Fact]
	public void J24_Riding_a_car_seats_the_player_and_getting_out_restores_them()
	{
		GameObject player = Walker(new Vector3(-2, 0, 10));
		RCCGetInCAr rider = player.AddComponent<RCCGetInCAr>();
		(rider.CarCamera, rider.PlayerCamera, rider.RideButton) = (Obj("Car Camera", active: false), Obj("Player Camera"), With<Button>(Obj("Ride")));
		RCCCarCamera carCamera = With<RCCCarCamera>(rider.CarCamera);
		GameObject car = Box("Car", new Vector3(0, 0, 10), "Vehicle");
		foreach (System.Type part in new[] { typeof(Rigidbody), typeof(RCCCarControllerV2), typeof(VehicleControl), typeof(AIVehicle), typeof(CarComponents) })
			car.AddComponent(part);
		GameObject handle = Obj("Handle", car, "HandleTrigger");
		// Local (-2,0,0) from the car at (0,0,10) puts the trigger at (-2,0,10), the player's
		// position, so the overlap brings up the ride button.
		handle.transform.localPosition = new Vector3(-2, 0, 0);
		handle.AddComponent<BoxCollider>().isTrigger = true;
		Engine.Run(0.05f);
		Assert.True(rider.RideButton.gameObject.activeSelf);

		rider.OnClickRideCar();
		// Moving the car to z 50 and finding the player there too shows the player now travels
		// with the car.
		car.transform.position = new Vector3(0, 0, 50);
		Engine.Frame();
		Assert.False(car.GetComponent<AIVehicle>().enabled || car.GetComponent<VehicleControl>().enabled || car.GetComponent<CarComponents>().enabled);
		Assert.Equal((0.25f, 50f), (player.transform.localScale.x, player.transform.position.z));
		Assert.True(rider.CarCamera.activeSelf && !rider.PlayerCamera.activeSelf && carCamera.playerCar == car.transform);
		Assert.True(car.GetComponent<RCCCarControllerV2>().engineRunning && !player.GetComponent<vThirdPersonController>().enabled);

		// SendMessage calls OnClickUnRideCar by name on the player's components, reaching the
		// rider; leaving must undo each change made on boarding.
		player.SendMessage("OnClickUnRideCar");
		Assert.Equal((null, 0.5f), (player.transform.parent, player.transform.localScale.x));
		Assert.True(player.GetComponent<vThirdPersonController>().enabled && rider.PlayerCamera.activeSelf && !rider.CarCamera.activeSelf);
		Assert.False(car.GetComponent<RCCCarControllerV2>().engineRunning || player.GetComponent<Rigidbody>().isKinematic);
		Assert.True(car.GetComponent<AIVehicle>().enabled && car.GetComponent<VehicleControl>().enabled && car.GetComponent<CarComponents>().enabled);
	}

	[Fact]
	public void J25_Boarding_hands_control_to_the_flying_camera_and_the_axes_fly()
	{
		Obj("Traffic").AddComponent<AIContoller>().playerCamera = Obj("Main Camera");
		Camera camera = AIContoller.manager.playerCamera.AddComponent<Camera>();
		GameObject player = Walker(Vector3.zero), heliCam = Obj("Heli Camera", active: false), heli = Obj("Helicopter");
		FollowTargetCamera follow = heliCam.AddComponent<FollowTargetCamera>();
		heli.AddComponent<Rigidbody>();
		// The sit point is 2 units above the helicopter, so moving it to y 30 should put the
		// player at y 32.
		Obj("Sit Point", heli).transform.localPosition = Vector3.up * 2;
		HelicopterDetectPlayer door = Sleeping<HelicopterDetectPlayer>("Door", heli);
		(door.HeliCam, door.DriveButton) = (heliCam, Obj("Drive"));
		With<BoxCollider>(door.gameObject).isTrigger = true;
		door.gameObject.SetActive(true);
		Engine.Run(0.05f);

		door.OnClickDriveHeli();
		heli.transform.position = new Vector3(0, 30, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 32, 0), player.transform.position);
		Assert.True(heliCam.activeSelf && player.GetComponent<Rigidbody>().isKinematic && !camera.enabled);
		Assert.Equal(heli.transform.position + follow.offset, heliCam.transform.position);
		// A second click gets out: the player is unparented and placed at the door, and the main
		// camera is enabled again.
		door.OnClickDriveHeli();
		Assert.True(player.transform.parent == null && !heliCam.activeSelf && camera.enabled && heli.GetComponent<Rigidbody>().useGravity && player.transform.position == door.transform.position);

		GameObject plane = Obj("Plane");
		plane.AddComponent<Rigidbody>();
		PlaneDetectPlayer seat = Obj("Seat", plane).AddComponent<PlaneDetectPlayer>();
		seat.HeliCam = heliCam;
		seat.OnClickDrivePlane();
		Assert.True(!plane.GetComponent<Rigidbody>().useGravity && player.transform.parent == seat.transform && player.transform.position == Vector3.zero);
		seat.onClickFlyPlane();
		// With Vertical at -1 for one second the plane moves from the origin to (0,10,10).
		Input.axes["Vertical"] = -1;
		Engine.Run(1f);
		Assert.Equal(new Vector3(0, 10, 10), plane.transform.position);
		plane.transform.position = new Vector3(0, 50, 0);
		Engine.Run(1f);
		// Starting at y 50, the same input leaves the height unchanged.
		Assert.Equal(50f, plane.transform.position.y, 3);

		GameObject dragon = Obj("RedDragon");
		dragon.AddComponent<Animator>();
		dragon.AddComponent<Rigidbody>();
		DragonDetectPlayer saddle = Obj("Saddle", dragon).AddComponent<DragonDetectPlayer>();
		saddle.onClickFly();
		(Input.axes["Vertical"], Input.axes["Horizontal"]) = (1, 1);
		Engine.Run(1f);
		// With both axes at 1 for a second the dragon climbs 10 and turns to a yaw of 40, while
		// the plane, still flown, drops from 50 to 40.
		Assert.Equal(10f, dragon.transform.position.y, 3);
		Assert.Equal(40f, plane.transform.position.y, 3);
		Assert.Equal(40f, dragon.transform.eulerAngles.y, 1);
		seat.OnClickDrivePlane();
		saddle.HeliCam = heliCam;
		saddle.OnClickDriveDragon();

		Input.axes.Clear();
		Vector3 start = dragon.transform.position;
		Input.axes["Vertical_2"] = 1;
		Engine.Run(1f);
		// Vertical_2 carries the dragon 10 units along its forward in one second, and the rider
		// keeps the dragon's position.
		Assert.Equal(start + dragon.transform.forward * 10, dragon.transform.position);
		Assert.Equal(dragon.transform.position, player.transform.position);
		Input.axes.Clear();
		Obj("Jet").AddComponent<PlaneMovement>().speed = 20;
		Engine.Run(1f);
		// With no input set, speed 20 for one second moves the jet 20 units along z.
		Assert.Equal(20f, GameObject.Find("Jet").transform.position.z, 1);
	}

	[Fact]
	public void J26_Cameras_and_markers_follow_their_targets()
	{
		GameObject target = Obj("Target");
		(target.transform.position, target.transform.eulerAngles) = (new Vector3(3, 1, 4), new Vector3(0, 90, 0));
		var follow = Sleeping<UnityStandardAssets.Utility.SmoothFollow>("Chase Camera");
		// These fields are private, so they are set by reflection; a damping of 100 lets the
		// camera reach its goal within one frame.
		foreach (var (field, value) in new (string, object)[] { ("target", target.transform), ("rotationDamping", 100f), ("heightDamping", 100f) })
			follow.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(follow, value);
		follow.gameObject.SetActive(true);
		Camera main = With<Camera>(Obj("Main Camera", null, "MainCamera"));
		GameObject inventory = Obj("Inventory", null, "Inventory");
		Canvas map = With<Canvas>(Obj("Mini Map"));
		map.gameObject.AddComponent<MiniMapCameraSwitch>();
		Obj("Player", null, "Player").transform.position = new Vector3(0, 0, 10);
		HeliSpotLight spot = Obj("Spot").AddComponent<HeliSpotLight>();
		PoliceCarChaseMapIndicator marker = Obj("Marker").AddComponent<PoliceCarChaseMapIndicator>();
		Engine.Frame();

		// The target at (3,1,4) faces +x, so the camera ends 10 units behind it along x and 5
		// higher, at (-7,6,4), looking along +x.
		Assert.Equal(new Vector3(-7, 6, 4), follow.transform.position);
		Assert.Equal(Vector3.right, new Vector3(follow.transform.forward.x, 0, follow.transform.forward.z).normalized);
		// The mini-map canvas takes the MainCamera at plane distance 1, and the inventory is still
		// hidden after the first frame.
		Assert.Equal((main, 1f, false), (map.worldCamera, map.planeDistance, inventory.activeSelf));
		// The spotlight at the origin faces the player at (0,0,10), which is straight along +z.
		Assert.Equal(Vector3.forward, spot.transform.forward);
		Assert.Equal(target.transform.position, marker.transform.position);
		Engine.Run(1f);
		Assert.True(inventory.activeSelf);
	}
}

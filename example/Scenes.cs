/*
 * Builds each scene in code as Engine.build. Engine.Load calls Build with the scene name after
 * clearing all objects: MainMenu for "MainMenu", and Level for any other name, with the impossible
 * flag set only for "ImpossibleLevel1". The Make helpers create objects, which the GameObject
 * constructor registers in Engine.objects, then set their activity and parent and add a component.
 * Engine.Refresh does nothing while a load runs, so no script gets Awake or OnEnable before every
 * field here is wired. They get those messages after Build returns.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

// The scenes MainMenu, Level1 and ImpossibleLevel1, built in code as the editor's scenes would hold them (those
// are not in the project): the objects the scripts find by name, with the fields the inspector wires.
public class Scenes {

	public static void Build (string scene) {
		if (scene == "MainMenu") {
			MainMenu ();
		} else {
			Level (scene == "ImpossibleLevel1");
		}
	}

	static GameObject Make (string name, bool active = true, GameObject parent = null) {
		var g = new GameObject (name);
		// SetActive calls Engine.Refresh, which returns at once during a load.
		g.SetActive (active);
		// A parent here only decides activeInHierarchy; a child keeps its own world position.
		g.transform.parent = parent?.transform;
		return g;
	}

	static T Make<T> (string name, bool active = true, GameObject parent = null) where T : Component, new () {
		return Make (name, active, parent).AddComponent<T> ();
	}

	static GameObject[] Ten (string name, bool active, GameObject parent = null) {
		// Names count from 1, so element i is named name plus (i + 1), from Lock1 to Lock10.
		return Enumerable.Range (1, 10).Select (i => Make (name + i, active, parent)).ToArray ();
	}

	static void MainMenu () {
		var buses = Enumerable.Range (1, 6).Select (i => Make ("Bus" + i).transform).ToArray ();
		for (int i = 0; i < 6; i++) {
			// Buses stand 30 apart on x, and odd indexes sit 10 out on z: Bus2 is at (30, 0, 10),
			// Bus3 at (60, 0, 0).
			buses [i].position = new Vector3 (30 * i, 0, 10 * (i % 2));
		}
		var camera = Make<MoveCamera> ("Main Camera");
		camera.startMarker = buses [0];
		camera.endMarker1 = buses [1];
		camera.endMarker2 = buses [2];
		camera.endMarker3 = buses [3];
		camera.endMarker4 = buses [4];
		camera.endMarker5 = buses [5];
		camera.speed = 0.5f;

		var menu = Make<MainMenuScript> ("MainMenu");
		menu.MainMenuPanel = Make ("MainMenuPanel");
		// Both panels start inactive, so their scripts get Awake and OnEnable only when the panel
		// is first shown.
		menu.BusselectionPanel = Make ("BusselectionPanel", false);
		menu.BusselectionPanel.AddComponent<BusSelectionScriptNew> ();
		menu.LevelselectionPanel = Make ("LevelselectionPanel", false);
		var levels = menu.LevelselectionPanel.AddComponent<LevelSelectionScript> ();
		// The locks are children of the inactive level panel. Their activeSelf is true, but they
		// are not active in hierarchy until the panel shows.
		levels.locks = Ten ("Lock", true, menu.LevelselectionPanel);
		levels.PleaseWait = Make ("PleaseWait", false, menu.LevelselectionPanel);
		levels.MainMenuPanel = menu.MainMenuPanel;
		levels.BusselectionPanel = menu.BusselectionPanel;
		levels.LevelselectionPanel = menu.LevelselectionPanel;
		Make ("RateUsDialogue");
		Make ("ExitDialogue");
		Make<Image> ("Loading").enabled = false;
		Make<Purchaser> ("Purchaser");
		Make<GoogleMobileAdsDemoScript> ("AdMob");
	}

	static void Level (bool impossible) {
		// RenderSettings are static and outlive a scene load, so each level starts from no skybox
		// and a white ambient light.
		RenderSettings.skybox = null;
		RenderSettings.ambientSkyColor = new Color (1, 1, 1);
		Make ("Directional light");
		var busses = Make ("Busses");
		var wheel = Make ("BusWheel", true, busses).transform;
		// A 25 degree z turn makes a copy of this rotation differ from the default one.
		wheel.rotation.eulerAngles = new Vector3 (0, 0, 25);
		Make<RotateWheel> ("SteeringWheel").wheel = wheel;
		for (int i = 1; i <= 10; i++) {
			var spawn = Make ("Level" + i + "SpawnPoint").transform;
			// Spawn point i stands at (100i, 0, 50i), turned 30i degrees on y: Level3SpawnPoint is
			// at (300, 0, 150), turned 90.
			spawn.position = new Vector3 (100 * i, 0, 50 * i);
			spawn.rotation.eulerAngles = new Vector3 (0, 30 * i, 0);
		}
		// The level music is playing from the moment the scene is built.
		Make<AudioSource> ("gp").Play ();
		Make<AudioSource> ("LevelCompleteSound");
		Make<Image> ("FailImage").enabled = false;
		Make<Image> ("CompleteImage");

		var pause = Make<PauseMenuScript> ("PauseDialogue");
		// The check marks are children of the pause dialog, and the left and right buttons are
		// children of BtnControl. Hiding a parent therefore makes them inactive in hierarchy.
		pause.buttonschecked = Make ("ButtonsChecked", true, pause.gameObject);
		pause.Tiltchecked = Make ("TiltChecked", true, pause.gameObject);
		pause.steeringchecked = Make ("SteeringChecked", true, pause.gameObject);
		pause.BtnControl = Make ("BtnControl");
		pause.LeftButton = Make ("LeftButton", true, pause.BtnControl);
		pause.RightButton = Make ("RightButton", true, pause.BtnControl);
		pause.steering = Make ("Steering");
		pause.tiltControl = Make ("TiltControl");

		var game = Make<GamePlayScript> ("GamePlay");
		game.GameButtons = new [] { pause.LeftButton, pause.RightButton, pause.steering };
		game.pauseDialogue = pause.gameObject;
		game.objectiveDialogue = Make<ObjectiveDialogScript> ("ObjectiveDialogue").gameObject;
		game.GameCompleteDialog = Make ("GameCompleteDialog");
		game.GameFailDialog = Make ("GameFailDialog");
		// WaitImage, the finish points and the paths start inactive; every other object starts
		// active.
		game.waitImg = Make ("WaitImage", false);
		game.timebar = Make ("TimeBar");
		game.objecttiveText = Make<Text> ("ObjectiveText");
		game.reward = Make<Text> ("Reward");
		game.timetext = Make<Text> ("TimeText");
		game.RewardText = Make<Text> ("RewardText");
		game.LevelText = Make<Text> ("LevelText");
		game.LevelFinishPoints = Ten ("FinishPoint", false);
		game.HeadLight = Make ("Headlight");
		// The level's time limit in seconds; the timer text starts from it.
		game.totalTime = 60;

		var barrier = Make<OpenBarrier> ("Barrier");
		barrier.phatak1 = Make<Animator> ("Gate1", true, barrier.gameObject);
		barrier.phatak2 = Make<Animator> ("Gate2", true, barrier.gameObject);
		// Both gate Animators start disabled, and being enabled is what an opened gate shows.
		barrier.phatak1.enabled = barrier.phatak2.enabled = false;
		barrier.trainSound = Make<AudioSource> ("TrainSound", true, barrier.gameObject);
		barrier.trainSound.Play ();
		Make<GoogleMobileAdsDemoScript> ("AdMob");
		if (impossible) {
			// Only the impossible level gets Path1 to Path10 and the patch.
			Make<ImossibleLevelsOn> ("ImpossibleLevels").LevelPaths = Ten ("Path", false);
			Make<PatchControllerScript> ("Patch");
		}
	}
}

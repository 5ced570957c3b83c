// The start: does the engine player's part. It builds the game's scene in code, as the scene file
// would hold it, lets it wake, then runs frames and takes the player's commands from standard input
// (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	static Vector2? finger;

	static void Main() {
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		BuildScene();
		Run(0.1f);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault(), arg = words.ElementAtOrDefault(1) ?? "";
			float seconds = 0;
			if (command == "touch" || command == "release") Input.touches.Clear();
			switch (command) {
			case null: continue;
			case "quit": return;
			case "show": Show(arg); continue;
			case "click": Click(arg); break;
			case "touch":
				var xy = arg.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
				var at = new Vector2(xy[0], xy[1]);
				Input.touches.Add(new Touch { position = at, phase = finger == null ? TouchPhase.Began : TouchPhase.Moved,
					deltaPosition = finger == null ? new Vector2() : new Vector2(at.x - finger.Value.x, at.y - finger.Value.y) });
				finger = at;
				break;
			case "release":
				if (finger != null) Input.touches.Add(new Touch { position = finger.Value, phase = TouchPhase.Ended });
				finger = null;
				break;
			case "type": Input.inputString += arg; break;
			case "key": if (arg == "escape") Input.keysDown.Add(KeyCode.Escape); break;
			case "hit": Hit(arg.Split(' ')); break;
			case "wait": seconds = float.Parse(arg, CultureInfo.InvariantCulture); break;
			default: Console.WriteLine("unknown command: " + command); continue;
			}
			Run(seconds);
		}
	}

	/// <summary>Runs frames for that long, at least one; a finger that stays down is held still.</summary>
	static void Run(float seconds) {
		for (int i = 0; i == 0 || i < Math.Round(seconds / Engine.frameTime); i++) {
			if (Application.quitRequested) return;
			Engine.Frame();
			Input.keysDown.Clear();
			Input.touches.Clear();
			if (finger != null) Input.touches.Add(new Touch { position = finger.Value, phase = TouchPhase.Stationary });
		}
	}

	/// <summary>NAME or NAME#k: the (k-th) live object of that name, in scene order.</summary>
	static GameObject Find(string name) {
		int k = 1, mark = name.LastIndexOf('#');
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out k)) name = name.Substring(0, mark); else k = 1;
		var found = Engine.Roots.ToArray().SelectMany(Live).Where(g => g.name == name).ElementAtOrDefault(k - 1);
		if (found == null) Console.WriteLine("nothing live is named " + name);
		return found;
	}
	static System.Collections.Generic.IEnumerable<GameObject> Live(GameObject g) => !g.activeInHierarchy
		? Enumerable.Empty<GameObject>()
		: new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Live(g.transform.GetChild(i).gameObject)));

	/// <summary>While the input blocker is live, a tap reaches no button, as on the device.</summary>
	static void Click(string name) {
		var button = Find(name)?.GetComponent<tk2dUIItem>();
		var blocker = CanClickMng.Instance.GetComponent<BoxCollider>();
		if (button == null) return;
		if (blocker.enabled && blocker.gameObject.activeInHierarchy) Console.WriteLine("blocked: " + name);
		else button.Click();
	}

	/// <summary>A reaches B: both get a trigger message when B is a trigger, else a collision.</summary>
	static void Hit(string[] names) {
		GameObject a = Find(names[0]), b = Find(names.ElementAtOrDefault(1) ?? "");
		if (a == null || b == null) return;
		Collider2D aCollider = a.GetComponent<Collider2D>(), bCollider = b.GetComponent<Collider2D>();
		if (bCollider.isTrigger) {
			a.SendMessage("OnTriggerEnter2D", bCollider);
			b.SendMessage("OnTriggerEnter2D", aCollider);
		} else {
			a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
			b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
		}
	}

	static void Show(string name) {
		foreach (var top in name == "" ? Engine.Roots.ToArray() : new[] { Find(name) })
			if (top != null) Print(top, 0);
	}
	/// <summary>A line a live object: name, "text", [sprite], hidden renderer, sounds playing, position.</summary>
	static void Print(GameObject g, int depth) {
		if (!g.activeInHierarchy) return;
		var text = g.GetComponent<tk2dTextMesh>();
		var sprite = g.GetComponent<tk2dSprite>()?.CurrentSprite.name;
		var sounds = string.Join(" ", g.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
		var p = g.transform.position;
		Console.WriteLine(new string(' ', 2 * depth) + g.name
			+ (text != null ? " \"" + text.text + "\"" : "")
			+ (sprite != null ? " [" + sprite + "]" : "")
			+ (g.GetComponent<Renderer>()?.enabled == false ? " hidden" : "")
			+ (sounds != "" ? " playing: " + sounds + (AudioListener.pause ? " (paused)" : "") : "")
			+ string.Format(CultureInfo.InvariantCulture, " @{0:0.##},{1:0.##}", p.x, p.y));
		for (int i = 0; i < g.transform.childCount; i++) Print(g.transform.GetChild(i).gameObject, depth + 1);
	}

	static GameObject Obj(string name, GameObject parent, bool active = true, float x = 0, float y = 0) {
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}
	static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
	static tk2dSprite Sprite(GameObject g, string sprite) {
		Add<Renderer>(g);
		var s = Add<tk2dSprite>(g);
		s.SetSprite(sprite);
		return s;
	}
	static tk2dTextMesh Text(string name, GameObject parent, string text = "") {
		var t = Add<tk2dTextMesh>(Obj(name, parent));
		t.text = text;
		return t;
	}
	static tk2dUIItem Button(string name, GameObject parent, GameObject target = null, string method = null, string sprite = null) {
		var g = Obj(name, parent);
		Sprite(g, sprite ?? name.ToLowerInvariant());
		var button = Add<tk2dUIItem>(g);
		button.sendMessageTarget = target;
		button.SendMessageOnClickMethodName = method;
		return button;
	}
	static Collider2D Collider(GameObject g, bool trigger, string tag = "Untagged") {
		g.tag = tag;
		var c = Add<Collider2D>(g);
		c.isTrigger = trigger;
		return c;
	}

	static void BuildScene() {
		var game = Obj("Game", null, false);
		var enter = Obj("Enter", null, false);
		var main = Obj("Main", null, false);
		var prefabs = Obj("Prefabs", null, false);

		// Game: views, sound, camera fade and the input blocker.
		var view = Add<ViewMng>(game);
		view.EnterObj = enter;
		view.MainObj = main;
		view.firstInObj = Obj("Guide", prefabs);
		Sprite(view.firstInObj, "guide");
		Button("GuideOk", view.firstInObj, game, "SetActiveEnterGameObj");
		Add<SoundMng>(game).sound = Enum.GetNames(typeof(SoundMng.soundName)).Select(n => new AudioClip { name = n }).ToArray();
		Add<MyCameraFad>(game);
		var blocker = Obj("CanClickMng", game);
		Add<BoxCollider>(blocker);
		Add<CanClickMng>(blocker);

		// Enter: the title.
		var enterMng = Add<EnterMng>(enter);
		enterMng.tweenScaleObj = Obj("Title", enter);
		Sprite(enterMng.tweenScaleObj, "title");
		Button("Start", enter, enter, "Btn_Start_CLick");
		enterMng.spriteMusic = Button("Music", enter, enter, "Btn_Music", "sound").GetComponent<tk2dSprite>();

		// Main: pack menu, level chooser, running game.
		var mainMng = Add<MainMng>(main);
		var levelView = mainMng.LevelView = Obj("LevelView", main, false);
		var levelChose = mainMng.LevelChose = Obj("LevelChose", main, false);
		var running = mainMng.RunningGame = Obj("RunningGame", main, false);
		mainMng.BuyKey = Obj("BuyKey", main, false);
		BuildPackMenu(levelView, levelChose);
		BuildChooser(mainMng, levelView, levelChose, Obj("btn_level", prefabs));
		BuildRunningGame(running, levelView);

		// One placeholder level under every level path that GlobelData knows.
		var level = BuildLevel(Obj("Level", prefabs), Obj("fastener", prefabs), Obj("Burst", prefabs));
		foreach (var pack in new[] { "green", "orange", "blue", "pink" })
			for (int n = 1; GlobelData.instance.GetDataByLevelName(pack + n) > 0; n++)
				Resources.registered[pack + "/" + pack + n] = level;

		game.SetActive(true);
	}

	static void BuildPackMenu(GameObject levelView, GameObject levelChose) {
		var scroll = Add<ScrollCrl>(levelView);
		scroll.scrollGameObj = Obj("Modules", levelView);
		scroll.levelChose = levelChose;
		string[] packs = { "Start", "Funny", "Magic", "Secret", "Perfect" };
		scroll.Btns = new GameObject[5];
		scroll.showBtns = new tk2dSprite[5];
		scroll.lockedObjs = new GameObject[4];
		scroll.starGetTextMeshs = new tk2dTextMesh[4];
		scroll.starTotalTextMeshs = new tk2dTextMesh[5];
		string[] totals = { "30", "20", "75", "24" };
		for (int i = 0; i < 5; i++) {
			var module = Obj("Module" + packs[i], scroll.scrollGameObj, true, 6.24f * i);
			scroll.Btns[i] = Obj("Btn" + packs[i], module, true, 0, -1.3f);
			scroll.showBtns[i] = Button("Pack" + packs[i], scroll.Btns[i], sprite: packs[i].ToLowerInvariant() + "Btn").GetComponent<tk2dSprite>();
			if (i == 1 || i == 2 || i == 3) Sprite(scroll.lockedObjs[i] = Obj("Lock" + packs[i], module), "lock");
			var texts = module;
			if (i == 3) {
				texts = scroll.secretObj = Obj("SecretStars", module);
				scroll.btn_KeyPassSecret = Button("KeySecret", Obj("SecretKeyRow", module, true, 0, -2.4f), levelView, "Btn_KeyUnlockeSecret").gameObject;
			}
			if (i < 4) scroll.starGetTextMeshs[i] = Text("Stars" + packs[i], texts, "0");
			scroll.starTotalTextMeshs[i] = Text(i < 4 ? "Total" + packs[i] : "ShareCode", texts, i < 4 ? totals[i] : "");
		}
		scroll.yourKeyTM = Text("KeyCount", levelView);
		scroll.btn_Back = Button("Back", levelView);

		scroll.UnlockLevelByKeyOBj = Obj("KeyPanel", levelView, false);
		Button("KeyUnlock", scroll.UnlockLevelByKeyOBj, levelView, "BtnQuickUnlockedLevel");
		scroll.ByKeyObj = Obj("BuyKeys", scroll.UnlockLevelByKeyOBj, false);

		var invite = scroll.inviteCodeInputObj = Obj("InvitePanel", levelView, false);
		scroll.bgInviteSprite = Sprite(Obj("InviteField", invite, true, 0, 0.5f), "inviteField");
		scroll.inviteCodeTM = Text("InviteCode", invite);
		Button("InviteSubmit", invite, levelView, "Btn_InviteSubmit");
		scroll.tipReinput = Obj("TipReinput", invite, false);
		scroll.sKinn = new GUISkin();
	}

	static void BuildChooser(MainMng mainMng, GameObject levelView, GameObject levelChose, GameObject levelButton) {
		Sprite(levelButton, "green");
		Add<tk2dUIItem>(levelButton);
		Add<btn_level>(levelButton);
		for (int i = 1; i < 4; i++) Sprite(Obj("Star" + i, levelButton, true, 0.4f * i - 0.8f, -0.5f), "star_grey");
		Sprite(Obj("Lock", levelButton), "lock");
		Text("Number", levelButton, "1");

		var levelCrl = Add<LevelCrl>(levelChose);
		levelCrl.viewLevel = levelView;
		levelCrl.btn_BackToViewLevel = Button("ChoseBack", levelChose);
		ChoseBase[] packs = { Add<StartChose>(Obj("StartChose", levelChose, false)), Add<FunnyChose>(Obj("FunnyChose", levelChose, false)),
			Add<MagicChose>(Obj("MagicChose", levelChose, false)), Add<SecretChose>(Obj("SecretChose", levelChose, false)) };
		foreach (var pack in packs) pack.levelButtonPrefab = levelButton;
		levelCrl.choseObjs = levelView.GetComponent<ScrollCrl>().choseLevels = packs.Select(p => p.gameObject).ToArray();

		var keyOpen = mainMng.keyOpenObj = Obj("KeyOpen", levelChose, false);
		var keyUnlock = Add<KeyUnlockLevel>(keyOpen);
		keyUnlock.keynum = Text("KeyNum", keyOpen);
		Button("KeySure", keyOpen, keyOpen, "Btn_SureBuy");
		Button("KeyBack", keyOpen, keyOpen, "Btn_Back");
		keyUnlock.BuyObj = Obj("KeyBuy", keyOpen, false);
	}

	static void BuildRunningGame(GameObject running, GameObject levelView) {
		var run = Add<Running>(running);
		run.btn_Pause = Button("Pause", running);
		run.scoreTextMesh = Text("Score", running, "0");
		run.keyNumber = Text("Keys", running);
		Sprite(run.handCircle = Obj("HandCircle", running, false), "handCircle");
		Sprite(run.handCircle2 = Obj("HandCircle2", running, false), "handCircle");

		var pauseMenu = run.pauseObj = Obj("PauseMenu", running, false);
		var pause = Add<PauseMng>(pauseMenu);
		pause.pauseObj = pauseMenu;
		pause.level_colorTM = Text("PauseColor", pauseMenu);
		pause.num_levelTM = Text("PauseNum", pauseMenu);
		Button("PauseBack", pauseMenu, pauseMenu, "BtnBackClick");
		Button("PauseReplay", pauseMenu, pauseMenu, "BtnReplayClick");
		Button("PauseContinue", pauseMenu, pauseMenu, "BtnContineClick");

		var end = run.endObj = Obj("End", running, false);
		var endMng = Add<EndMng>(end);
		endMng.runningObj = running;
		endMng.levelObj = levelView;
		endMng.passedObj = Obj("Passed", end, false);
		endMng.failedObj = Obj("Failed", end, false);
		endMng.spritesNeedATween = new[] { Sprite(endMng.passedObj, "passed"), Sprite(endMng.failedObj, "failed") };
		endMng.stars = Enumerable.Range(1, 3).Select(i => Sprite(Obj("EndStar" + i, end, true, i - 2f, 1), "star_grey")).ToArray();
		endMng.perfectObj = Obj("Perfect", end, false);
		endMng.passTip = Obj("PassTip", end, false);
		endMng.needScoreTM = Text("NeedScore", endMng.passTip);
		endMng.scoreGet = Text("ScoreGet", end);
		endMng.scoreRecord = Text("ScoreRecord", end);
		endMng.level_colorTM = Text("EndColor", end);
		endMng.num_levelTM = Text("EndNum", end);
		var white = endMng.whiteObj_child_Move = Obj("White", end, false, 0, -2.081575f);
		Button("EndMenu", white, end, "BtnBackToMenuClick");
		Button("EndReplay", white, end, "BtnReplayClick");
		Button("EndNext", endMng.Btn_Passed = Obj("PassedButtons", end, false), end, "BtnNextLevelClick");
		Button("EndQuickPass", endMng.Btn_Failed = Obj("FailedButtons", end, false), end, "BtnToQuickPassClick");
		var quickPass = endMng.QuickPassObj = Obj("QuickPass", end, false);
		Button("EndKey", quickPass, end, "BtnKeyToNextClick");
		Button("EndQuitQuickPass", quickPass, end, "BtnQuitQuickPass");
		endMng.BuyKeyObj = Obj("BuyKeyEnd", quickPass, false);
	}

	static GameObject BuildLevel(GameObject level, GameObject piece, GameObject burst) {
		Add<Renderer>(burst);
		Add<ParticleSystem>(burst);
		piece.layer = 8;
		Sprite(piece, "fastener1");
		Add<Rigidbody2D>(piece).gravityScale = 0;
		Collider(piece, false);
		Add<childCrl>(piece).fastenerPref = burst;

		var shooter = Obj("Shooter", level, true, 0, -3.5f);
		var shoot = Add<shootCrl>(shooter);
		shoot.ballAmount = 5;
		shoot.fastenerPrefs = piece;
		shoot.originalRotation = Obj("ShooterBase", shooter).transform;
		shoot.originalPosition = Obj("Muzzle", shooter, true, 0, 0.5f).transform;

		var cup = Obj("Cup", level, true, 0, 3);
		Collider(cup, true);
		var label = Add<tk2dTextMesh>(cup);
		label.text = "3";
		Add<circleCrl>(cup).circleTextMesh = label;
		for (int i = 0; i < 3; i++) {
			var star = Obj("Star", level, true, 1.5f * i - 1.5f, 1);
			Sprite(star, "star");
			Collider(star, true);
			var particles = Obj("StarBurst", star);
			Add<Renderer>(particles);
			Add<starCrl>(star).starParticle = Add<ParticleSystem>(particles);
		}
		var booster = Obj("Booster", level, true, 2, -1);
		Collider(booster, true);
		Add<accelerator>(booster);
		var bar = Obj("Bar", level, true, 0, -0.5f);
		Sprite(bar, "bar");
		Collider(bar, false);
		var move = Add<squareMove>(bar);
		move.position1 = new Vector3(-2, -0.5f, 0);
		move.position2 = new Vector3(2, -0.5f, 0);
		move.velocity = 2;
		var redSquare = Obj("RedSquare", level, true, -2, -1.5f);
		Sprite(redSquare, "redSquare");
		Collider(redSquare, false, "RedSquare");
		Collider(Obj("OutSpace", level, true, 0, -6), false, "OutSpace");
		return level;
	}
}

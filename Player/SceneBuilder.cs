// The Player's scene (the Unity scene that was not shipped), built in code: every object the scripts find by name, the components they get from it, and the Inspector values they read, in their plainest working form; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
	static readonly List<GameObject> made = new List<GameObject>();
	static Camera mainCam, menuCam, guiCam;
	static int gridMenu, gridGui;
	static Font font;

	// The Inspector's input mode for Core_ControlsSc (the Player's --controls).
	public static ControlInput Controls = ControlInput.Keyboard;

	public static readonly string[] CharacterNames = { "Human", "BEAR_SHAMAN", "TIGER_MONK", "Zuperman", "Panda" };

	// Builds, awakens and starts nothing: call it between PlayerLoop.BeginScene() and PlayerLoop.EndScene().
	public static void Build()
	{
		made.Clear();
		gridMenu = gridGui = 0;
		font = new Font("Placeholder");
		Singletons();
		Cameras();
		Data();
		Effects();
		World();
		Menu();
		Popups();
		MenuCanvas();
		GameGui();
		InApp();
		Prefabs();
		Tiles();
		// SceneControl is made last, so that its Start (which opens the menu) runs after every other Start.
		GameObject sc = O(null, "SceneControl", typeof(Core_SceneControlSc), typeof(Core_SesStatControlSc), typeof(Core_LevelControlSc));
		Core_SceneControlSc scs = sc.GetComponent<Core_SceneControlSc>();
		scs.PlayerT = Tr(null, "CharacterController");
		scs.Coin_PickUpDistance = 0.15f;
		scs.Coin_AnimTime = 0.4f;
		scs.SSP = Tr(null, "Canvas/Splash").GetComponent<MenuSplashScreen>();
		Fill();
	}

	// ---------- helpers ----------

	// Finds or makes the object at the '/'-separated path under parent; flags after ':' add parts:
	// R renderer, T text mesh, B box collider, K Menu_BtnSc button (R+B), Q Menu_BtnPopSc button (R+B), F mesh filter,
	// A animation, P particle system, U audio source, L trail renderer, S sprite renderer, X made inactive.
	static GameObject O(object parent, string spec, params Type[] comps)
	{
		string flags = "";
		int c = spec.LastIndexOf(':');
		if (c >= 0)
		{
			flags = spec.Substring(c + 1);
			spec = spec.Substring(0, c);
		}
		Transform p = parent is GameObject g ? g.transform : (parent as Component)?.transform;
		GameObject go = null;
		foreach (string n in spec.Split('/'))
		{
			Transform t = p != null ? p.FindChild(n) : made.Find(m => m.transform.parent == null && m.name == n)?.transform;
			if (t == null)
			{
				GameObject ng = new GameObject(n);
				made.Add(ng);
				if (p != null)
					ng.transform.SetParent(p, false);
				t = ng.transform;
			}
			p = t;
			go = t.gameObject;
		}
		foreach (char f in flags.Replace("K", "RBk").Replace("Q", "RBq"))
			switch (f)
			{
				case 'R': Add<MeshRenderer>(go).sharedMaterial = new Material(Shader.Find("Diffuse")); break;
				case 'T': Add<TextMesh>(go).font = font; Add<MeshRenderer>(go); break;
				case 'B': Add<BoxCollider>(go).size = new Vector3(0.2f, 0.12f, 0.05f); break;
				case 'k': Add<Menu_BtnSc>(go); break;
				case 'q': Add<Menu_BtnPopSc>(go); break;
				case 'F': Add<MeshFilter>(go).sharedMesh = new Mesh(); break;
				case 'A': Add<Animation>(go); break;
				case 'P': Add<ParticleSystem>(go); break;
				case 'U': Add<AudioSource>(go); break;
				case 'L': Add<TrailRenderer>(go); break;
				case 'S': Add<SpriteRenderer>(go); break;
			}
		foreach (Type t in comps)
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		if (flags.Contains("X"))
			go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	static T C<T>(object parent, string path) where T : Component
	{
		return Tr(parent, path).GetComponent<T>();
	}

	static Transform Tr(object parent, string path)
	{
		return O(parent, path).transform;
	}

	static GameObject At(this GameObject go, float x, float y, float z = 0f)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A button of the menu (Menu Camera) or the game GUI (GuiCamera), on its own cell of a 5 x 6 grid over the left three
	// quarters of the screen, so that a tap at its screen point reaches it alone through the game's own raycast. Kept free:
	// the right quarter (the sub menus' lists, the mini shops), the bottom row (popups' buttons, sound buttons) and the bands
	// between the rows (the objective displays and their skip buttons).
	static GameObject Btn(object parent, string spec, bool gui = false, params Type[] comps)
	{
		GameObject go = O(parent, spec + (spec.Contains(":") ? "" : ":K"), comps);
		int cell = gui ? gridGui++ : gridMenu++;
		Camera cam = gui ? guiCam : menuCam;
		go.transform.position = cam.ViewportToWorldPoint(new Vector3(0.07f + (cell % 5) * 0.143f, 0.93f - (cell / 5 % 6) * 0.143f, 2f));
		if (gui)
		{
			if (go.GetComponent<Menu_BtnSc>() != null)
				go.GetComponent<Menu_BtnSc>().OverrideCam = guiCam;
			if (go.GetComponent<Menu_BtnPopSc>() != null)
				go.GetComponent<Menu_BtnPopSc>().OverrideCam = guiCam;
		}
		return go;
	}

	static GameObject Prefab(string resourcePath, GameObject go)
	{
		if (resourcePath != null)
			Resources.RegisterPrefab(resourcePath, go);
		else
			PlayerLoop.MarkAsset(go);
		return go;
	}

	static AnimationCurve Curve(params float[] tv)
	{
		Keyframe[] k = new Keyframe[tv.Length / 2];
		for (int i = 0; i < k.Length; i++)
			k[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
		for (int i = 0; i + 1 < k.Length; i++)
			k[i].outTangent = k[i + 1].inTangent = (k[i + 1].value - k[i].value) / (k[i + 1].time - k[i].time);
		return new AnimationCurve(k);
	}

	static void Clips(GameObject go, float length, params string[] names)
	{
		Animation a = Add<Animation>(go);
		foreach (string n in names)
			a.AddClip(new AnimationClip(n, length), n);
	}

	// ---------- the objects ----------

	static void Singletons()
	{
		// Made first: the other scripts' Awake and Start reach them through Singleton<T>.Instance.
		// The texts' font, with its German face (LocalizationController.GetLocalFont).
		LocalizationController.FontLocal fl = new LocalizationController.FontLocal { font = font, lFont = new[] { new LocalizationController.FontLocal.LFont { language = "German", font = new Font("Placeholder German") } } };
		typeof(LocalizationController).GetField("fonts", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(O(null, "LocalizationController", typeof(LocalizationController)).GetComponent<LocalizationController>(), new[] { fl });
		O(null, "Notification", typeof(Notification));
		ChallengeController cc = O(null, "ChallengeController", typeof(ChallengeController)).GetComponent<ChallengeController>();
		cc.subTaskChanceFactor = Curve(0, 0.1f, 1, 0.5f);
		cc.globalTaskChanceFactor = Curve(0, 0.1f, 1, 0.6f);
		// The generated tasks' limits (level 11 on, difficulty / 100) go on from the predefined ones: x0.33 of each template's limit at 9.
		cc.challengeGrovFactors = new AnimationCurve[6];
		for (int i = 0; i < 6; i++)
			cc.challengeGrovFactors[i] = Curve(0, 0.25f, 1, 1.2f);
		O(null, "Analytics", typeof(AnalyticsSc));
		O(null, "ExceptionTracker", typeof(ExceptionTracker));
	}

	static void Cameras()
	{
		GameObject m = O(null, "Main Camera:U", typeof(Camera), typeof(Core_CameraSc));
		m.tag = "MainCamera";
		mainCam = m.GetComponent<Camera>();
		mainCam.nearClipPlane = 0.05f;
		mainCam.farClipPlane = 50f;
		m.transform.position = new Vector3(0f, 0.45f, -1.3f);
		Core_CameraSc cs = m.GetComponent<Core_CameraSc>();
		cs.FovAnim = Curve(0, 0, 0.5f, 10, 1, 0);
		cs.SloTimeAnim = Curve(0, 0, 0.3f, 0.6f, 1, 0);
		cs.SloRotAnim = Curve(0, 0, 0.5f, 5, 1, 0);
		// The screenshot camera that DataSender renders through, with a watermark that has real pixels.
		GameObject shot = O(m, "ShotCamera", typeof(Camera), typeof(DataSender));
		shot.GetComponent<Camera>().enabled = false;
		Texture2D mark = new Texture2D(64, 32);
		for (int x = 0; x < 64; x++)
			for (int y = 0; y < 32; y++)
				mark.SetPixel(x, y, (x / 8 + y / 8) % 2 == 0 ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f));
		mark.Apply();
		shot.GetComponent<DataSender>().watermark = mark;
		// The menu's and the game GUI's orthographic cameras, each far from the world and from each other.
		menuCam = O(null, "Menu Camera", typeof(Camera)).GetComponent<Camera>();
		guiCam = O(null, "GuiCamera", typeof(Camera)).GetComponent<Camera>();
		foreach (Camera c in new[] { menuCam, guiCam })
		{
			c.orthographic = true;
			c.orthographicSize = 1f;
			c.nearClipPlane = 0.1f;
			c.depth = 1f;
		}
		menuCam.transform.position = new Vector3(0f, 100f, 0f);
		guiCam.transform.position = new Vector3(0f, 200f, 0f);
		guiCam.enabled = false;
	}

	static void Data()
	{
		// Boost table, indexed by BoostPower; pickup table: magnet, shield, super run, boost, soul level, multiplier, gem reward.
		Core_BoostDataSc bd = O(null, "BoostData", typeof(Core_BoostDataSc)).GetComponent<Core_BoostDataSc>();
		bd.UniversalBoostLength = 10f;
		bd.DimondBoostLengthBonus = 2f;
		string[] bn = { "", "BOOST_SOUL_BONUS", "BOOST_SCORE_BONUS", "BOOST_SHIELD", "BOOST_MAGNET", "BOOST_INVI_RUN", "BOOST_RECHARGE", "BOOST_SPEED_DROP" };
		int[] price = { 0, 500, 750, 1000, 1000, 2, 1500, 1500 };
		int[] level = { 0, 1, 2, 3, 4, 5, 6, 8 };
		bd.BoostData = new BoostData[8];
		for (int i = 0; i < 8; i++)
			bd.BoostData[i] = new BoostData { Name = bn[i], BoostPower = (BoostPower)i, Discrition = i == 0 ? "" : bn[i] + "_DESC", RewardDiscrition = i == 0 ? "" : bn[i] + "_REWARD", GemPrice = i == 5, Price = price[i], BoostTexture = i == 0 ? "" : "Boost_" + i, Level = level[i] };
		string[] pn = { "PICKUP_MAGNET", "PICKUP_SHIELD", "PICKUP_SUPER_RUN", "PICKUP_BOOST_BONUS", "PICKUP_COIN_LEVEL", "PICKUP_MULTIPLIER", "PICKUP_GEM_REWARD" };
		float[][] effect = { new float[] { 5, 2, 2, 2, 2 }, new float[] { 5, 2, 2, 2, 2 }, new float[] { 5, 2, 2, 2, 2 }, new float[] { 20, 10, 10, 10, 10 }, new float[] { 1, 1, 1, 1, 1 }, new float[] { 1, 1, 1, 1, 1 }, new float[] { 1, 1, 1, 1, 1 } };
		bd.PickUpData = new PickUpData[7];
		for (int i = 0; i < 7; i++)
		{
			PickUpData d = new PickUpData { Name = pn[i], PickupTexture = "PickUp_" + pn[i], RewardRef = (LRevard)(i == 6 ? 7 : i), LevelEffect = effect[i] };
			for (int l = 0; l < 6; l++)
				d.LevelDiscr[l] = pn[i] + "_UP";
			bd.PickUpData[i] = d;
		}
		O(null, "ObjectivesTracker", typeof(Core_ObjectiveTrackerSc));
		Core_ControlsSc ctl = O(null, "GameControls", typeof(Core_ControlsSc)).GetComponent<Core_ControlsSc>();
		ctl.ActiveInput = Controls;
		ctl.TurnDistance = 0.6f;
		ctl.ZSmooth = Curve(0, 0, 0.2f, 0.02f);
		ctl.SlidingTime = 0.8f;
	}

	static void Effects()
	{
		// FXContainer: the effects that follow the character's anchors (FxControlSc.ScanRig).
		GameObject fx = O(null, "FXContainer", typeof(FxControlSc));
		O(fx, "Fx_PickUp", typeof(PickUpFx));
		O(fx, "Fx_PickUp/Fx_Spiral:R");
		O(fx, "Fx_Ressurect", typeof(RessurectFx));
		O(fx, "Fx_Ressurect/Particle System:P");
		FxSpwn sp = O(fx, "Fx_CharSpwn", typeof(FxSpwn)).GetComponent<FxSpwn>();
		sp.GlowTr = O(fx, "Fx_CharSpwn/Glow:RX").transform;
		O(fx, "Fx_Magnet", typeof(MagnetFx));
		O(fx, "Fx_Magnet/Fx_Magnet_Spiral:R");
		O(fx, "Fx_Magnet/Fx_Magnet_Spiral/Fx_Magnet_Spiral_Sub:R");
		O(fx, "Fx_Magnet").GetComponent<MagnetFx>().Parcticles = new[] { C<ParticleSystem>(fx, "Fx_Magnet/Particles:P"), C<ParticleSystem>(fx, "Fx_Magnet/Particles2:P") };
		O(fx, "Fx_Shield", typeof(ShieldFx));
		O(fx, "Fx_Shield/Shield:RX");
		SuperRunFx sr = O(fx, "Fx_SuperRun", typeof(SuperRunFx)).GetComponent<SuperRunFx>();
		sr.TrilesArr = new[] { O(fx, "Fx_SuperRun/Trail_1:LX"), O(fx, "Fx_SuperRun/Trail_2:LX"), O(fx, "Fx_SuperRun/Trail_3:LX") };
		SoulBoostFx sb = O(fx, "Fx_SoulBoost", typeof(SoulBoostFx)).GetComponent<SoulBoostFx>();
		sb.SoulCaster = new Transform[3];
		sb.ScoreCaster = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			sb.SoulCaster[i] = O(fx, "Fx_SoulBoost/SoulCaster_" + i + ":RX").transform;
			O(sb.SoulCaster[i], "Trail:L");
			sb.ScoreCaster[i] = O(fx, "Fx_SoulBoost/ScoreCaster_" + i + ":RX").transform;
			O(sb.ScoreCaster[i], "Trail:L");
		}
		// Coins circling with the soul bonus, on its first caster (which the bonus switches on and off).
		CoinsBuffFx buff = O(sb.SoulCaster[0], "CoinsBuff", typeof(CoinsBuffFx)).GetComponent<CoinsBuffFx>();
		buff.CoinPath = new[] { new Vector3(0.1f, 0f, 0f), new Vector3(0f, 0f, 0.1f), new Vector3(-0.1f, 0f, 0f), new Vector3(0f, 0f, -0.1f), new Vector3(0.1f, 0f, 0f) };
		buff.CoinPrefab = Prefab(null, O(null, "BuffCoin:R")).transform;
		sb.Particles = new SoulParticleFx[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject p = O(null, "SoulParticle_" + i, typeof(SoulParticleFx));
			O(p, "Particle System:P");
			sb.Particles[i] = p.GetComponent<SoulParticleFx>();
			sb.Particles[i].Free = true;
			p.SetActive(false);
		}
		// The altar under the menu character, the pickup master and the morph effect of the character.
		O(null, "Fx_Altar", typeof(AltarFxSc)).GetComponent<AltarFxSc>().CharChangeAnim = Curve(0, 0, 0.5f, 1, 1, 0);
		O(null, "Fx_Altar/Fx_AltarLight:R");
	}

	static void World()
	{
		// The runner: CharacterController follows the rails, CharacterSubController carries the body (rigidbody, collider) and
		// the model under CharacterPivot (LoadCharacter puts it there); CameraPivot/CamPivot is where the main camera follows.
		O(null, "CharacterReader", typeof(Core_CharacteReaderSc));
		Core_CharacterControllerSc cc = O(null, "CharacterController", typeof(Core_CharacterControllerSc)).GetComponent<Core_CharacterControllerSc>();
		cc.SpeedIncreaseFactor = Curve(0, 0.1f, 6, 0.02f);
		cc.SpeedSlowmoDecrease = Curve(0, 1, 6, 1);
		cc.SoulToBoostRate = 1f;
		cc.SlipActiveTime = 4f;
		GameObject sub = O(null, "CharacterSubController", typeof(Core_CharacterSubSc), typeof(Rigidbody), typeof(BoxCollider));
		sub.GetComponent<Rigidbody>().useGravity = false;
		sub.GetComponent<BoxCollider>().size = new Vector3(0.06f, 0.16f, 0.06f);
		sub.GetComponent<BoxCollider>().center = new Vector3(0f, 0.08f, 0f);
		foreach (string n in new[] { "GroundDust", "SlideDust", "SlideRocks", "JumpRocks" })
			O(sub, n + ":P");
		Core_CharacterSubSc cs = sub.GetComponent<Core_CharacterSubSc>();
		cs.RunSpeedToXAngleSpeed = Curve(0, 5, 6, 10);
		cs.RunSpeedToYSmooth = Curve(0, 15, 6, 25);
		cs.XAngleFactor = 0.5f;
		cs.DeathCrushSpeedAnim = Curve(0, 1, 0.6f, 0);
		cs.MorphFxAnim = Curve(0, 0, 0.5f, 1, 1, 0);
		cs.shader_HeatColor = new Color(1f, 0.5f, 0.2f, 1f);
		cs.MorfFx = O(null, "MorfFx:X").transform;
		O(cs.MorfFx, "FxMesh:R");
		O(null, "CharacterPivot");
		O(null, "CharacterShadow:R");
		GameObject piv = O(null, "CameraPivot", typeof(CameraPivotSc));
		piv.GetComponent<CameraPivotSc>().CornerSmooth = Curve(0, 0, 1, 1);
		GameObject cam = O(piv, "CamPivot").At(-0.75f, 0.4f, 0f);
		cam.transform.localEulerAngles = new Vector3(15f, 90f, 0f);
		// The golem that chases after a slip, the birds, the pools and the generator.
		GameObject golem = O(null, "Golem", typeof(Core_GolemSc));
		golem.GetComponent<Core_GolemSc>().JumpAnim = Curve(0, 0, 0.3f, 0.15f, 0.6f, 0);
		Clips(O(golem, "GolemModel"), 1f, "Run", "Jump", "Idle", "killing");
		O(golem, "GolemModel/GolemMesh:R");
		BirdPoolSc birds = O(null, "BirdPool", typeof(BirdPoolSc)).GetComponent<BirdPoolSc>();
		birds.ParrotPref = Bird("Parrot", 0);
		birds.CrowPref = Bird("Crow", 1);
		O(null, "PoolControl", typeof(Core_PoolSc)).transform.position = new Vector3(0f, -500f, 0f);
		Core_GeneratorSc gen = O(null, "GeneratorControl", typeof(Core_GeneratorSc)).GetComponent<Core_GeneratorSc>();
		gen.DoubleCleanTileChance = 5;
		gen.DoubleCleanTileProgress = Curve(0, 5, 1, 5);
		gen.CornerRate = 5;
		gen.RockZoneFromM = 500;
		gen.LavaZoneFromM = 1500;
		gen.Skyboxes = new[] { new Material(Shader.Find("Skybox")), new Material(Shader.Find("Skybox")) };
		Core_CoinControlSc coins = O(null, "CoinControl", typeof(Core_CoinControlSc)).GetComponent<Core_CoinControlSc>();
		coins.CoinDispence_Distanse = 0.25f;
		coins.CoinDispence_RotSpeed = 120f;
		coins.CoinDispence_LineChangeSpeed = 1f;
		coins.CoinDispence_SpinDifference = 15f;
		coins.CoinDispence_DefaultJump = Curve(0, 0, 0.5f, 0.1f, 1, 0);
		coins.c_PatternLevel1 = new[] { 1, 1, 2 };
		coins.c_PatternLevel2 = new[] { 1, 2, 3 };
		coins.CoinPref = Coin();
		coins.ShardPref = Prefab(null, O(null, "SoulShard:R", typeof(Core_SoulShardSc), typeof(SphereCollider))).transform;
		coins.ShardPref.GetComponent<SphereCollider>().isTrigger = true;
		coins.ShardPref.GetComponent<SphereCollider>().radius = 0.08f;
		GameObject pum = O(null, "PickUpMaster", typeof(Core_PickUpMasterSc), typeof(SphereCollider));
		pum.transform.position = new Vector3(-100f, -1000f, 0f);
		pum.GetComponent<SphereCollider>().isTrigger = true;
		pum.GetComponent<SphereCollider>().radius = 0.1f;
		Core_PickUpMasterSc pm = pum.GetComponent<Core_PickUpMasterSc>();
		pm.PickPrefabRef = new Transform[5];
		for (int i = 0; i < 5; i++)
			pm.PickPrefabRef[i] = Prefab(null, O(null, "PickUp_" + (PickUpType)(i + 1) + ":R")).transform;
		coins.PickUpM = pm;
		cc.pickUpM = pm;
		// Tutorial: three scenarios on the clean tiles of the first land (their tiles are set in Tiles()).
		Core_TutorialControlSc tut = O(null, "TutorialControl", typeof(Core_TutorialControlSc)).GetComponent<Core_TutorialControlSc>();
		tut.PickUpRef = pm;
		pm.Tutorial = tut;
		tut.TextAanim = Curve(0, 0, 0.1f, 1, 0.9f, 1, 1, 0);
		tut.TextPosAnim_1 = Curve(0, 0, 1, 0);
		tut.TextPosAnim_2 = Curve(0, 0, 1, 0);
		GameObject ta = O(null, "TutAnims:X");
		ta.transform.position = guiCam.transform.position + new Vector3(0f, 0.3f, 2f);
		tut.TutAnimP = ta.transform;
		tut.TutAnimStuff = new[] { O(ta, "TutText:T").transform, O(ta, "TutArrow:R").transform, O(ta, "TutFinger:R").transform, O(ta, "TutDevice:R").transform };
		// Sound: the sources the static Sound class finds, and the clip tables (one placeholder clip where a list is drawn from).
		GameObject snd = O(null, "SoundControl", typeof(Core_SoundSc));
		foreach (string n in new[] { "Audio_Foot", "Audio_Coin", "Audio_Music", "Audio_MagnetLoop", "Audio_WindLoop" })
			O(snd, n + ":U");
		snd.GetComponent<Core_SoundSc>().CharactersSounds = new CharacterSound[CharacterNames.Length];
	}

	static Transform Bird(string name, int type)
	{
		GameObject b = O(null, name + ":U", typeof(BirdSc));
		b.GetComponent<BirdSc>().birdType = type;
		b.GetComponent<BirdSc>().yanim = Curve(0, 0, 1, 1);
		b.AddComponent<SphereCollider>().isTrigger = true;
		Clips(O(b, "Bird:R"), 1f, "Fly", "Idle");
		return Prefab(null, b).transform;
	}

	static Transform Coin()
	{
		GameObject coin = O(null, "Coin", typeof(Core_CoinSc), typeof(SphereCollider));
		coin.GetComponent<SphereCollider>().isTrigger = true;
		coin.GetComponent<SphereCollider>().radius = 0.06f;
		Core_CoinSc cs = coin.GetComponent<Core_CoinSc>();
		cs.coinLevelMesh = new[] { O(coin, "CoinMesh/Level_1:R"), O(coin, "CoinMesh/Level_2:RX"), O(coin, "CoinMesh/Level_3:RX") };
		cs.CoinTransfrom = coin.transform;
		return Prefab(null, coin).transform;
	}

	static void Menu()
	{
		// MenuControl drives the main menu; its UI hangs under MenuUI, in front of the Menu Camera. MenuRootEl: 0 boost slots,
		// 1 upper bar, 2 start button, 3 level and currencies, 4 shop, 5 left side (gem booster), 6 right side.
		GameObject mc = O(null, "MenuControl", typeof(Menu_MainSc), typeof(Menu_SubMenuSc), typeof(Menu_BackPlateConfigSc), typeof(CountryTest));
		Menu_MainSc mm = mc.GetComponent<Menu_MainSc>();
		C<Core_CharacteReaderSc>(null, "CharacterReader").MenuM = mm;
		GameObject ui = O(null, "MenuUI");
		ui.transform.position = menuCam.transform.position + new Vector3(0f, 0f, 2f);
		mm.MenuRootEl = new Transform[7];
		for (int i = 0; i < 7; i++)
			mm.MenuRootEl[i] = O(ui, "MenuRoot_" + i).transform;
		Transform top = mm.MenuRootEl[3];
		O(top, "LevelText:T").At(-1.2f, 0.75f);
		mm.SoulDisplayElements = new[] { O(top, "MenuSoulsText:T").At(0.9f, 0.9f).GetComponent<TextMesh>(), O(top, "MenuGemsText:T").At(0.9f, 0.75f).GetComponent<TextMesh>() };
		O(top, "AvatarDisplay:R", typeof(Menu_AvatarDisplaySc)).At(-1.5f, 0.75f);
		string[] bn = { "Btn_Options", "Btn_CharPrev", "Btn_CharNext", "Btn_CharMenu", "Btn_Score", "Btn_Shop", "Btn_Leaderboards", "Btn_Achievements", "Btn_GiftBox", "Btn_Gift", "Btn_Quests", "Btn_PlayServices", "Btn_FreeSouls" };
		int[] root = { 1, 5, 6, 4, 4, 4, 1, 1, 1, 1, 1, 1, 4 };
		mm.MainMenuBtns = new Menu_BtnSc[bn.Length];
		for (int i = 0; i < bn.Length; i++)
			mm.MainMenuBtns[i] = Btn(mm.MenuRootEl[root[i]], bn[i]).GetComponent<Menu_BtnSc>();
		// The boost slots: slot 0 is the character's own power, 1..3 the bought ones (Menu_MainSc.UpdateBoostBuild).
		GameObject bb = O(mm.MenuRootEl[0], "MainM_BoostBuild");
		mm.BoostBtns = new Menu_BoostBuildBtn[3];
		for (int k = 1; k <= 3; k++)
		{
			GameObject b = Btn(bb, "BoostBtn_" + k + ":RB", false, typeof(Menu_BoostBuildBtn));
			b.GetComponent<Menu_BoostBuildBtn>().BoostLink = k;
			O(b, "Boost_Cancel:R");
			mm.BoostBtns[k - 1] = b.GetComponent<Menu_BoostBuildBtn>();
			O(bb, "BoostPlus_" + k + ":R");
		}
		for (int k = 1; k <= 4; k++)
			O(bb, "BoostIcon_" + k + ":R");
		for (int k = 2; k <= 4; k++)
			foreach (string n in new[] { "SoulIcon_{0}:R", "Boost_PriceBack_{0}:R", "BoostPrice_{0}:T", "BoostPriceGem_{0}:T", "GemIcon_{0}:R" })
				O(bb, string.Format(n, k));
		mm.BoostBP = new GameObject[4];
		for (int k = 0; k < 4; k++)
			mm.BoostBP[k] = O(bb, "BoostBP_" + k + ":R");
		mm.BoostLocks = new GameObject[3];
		for (int k = 0; k < 3; k++)
			mm.BoostLocks[k] = O(bb, "BoostLock_" + (k + 1) + ":R");
		mm.countryTest = mc.GetComponent<CountryTest>();
		mm.menuParticles = MenuParticle("MenuSoulParticle");
		mm.menuGemsParticles = MenuParticle("MenuGemParticle");
		// The start button: its arrow, glow, price (souls, gems) and the lock with the character's price.
		GameObject sb = Btn(mm.MenuRootEl[2], "StartBtn", false, typeof(Menu_StartArrowSc));
		Menu_StartArrowSc arrow = sb.GetComponent<Menu_StartArrowSc>();
		foreach (string n in new[] { "StartBtnGlow:R", "ArrowPlane:R", "LockPrice:T", "LockPrice/SoulIcon:R", "LockPrice/GemIcon:R" })
			O(sb, n);
		arrow.PriceElements = new[] { O(sb, "Price:T").transform, O(sb, "SoulIcon:R").transform, O(sb, "GemPrice:T").transform, O(sb, "GemIcon:R").transform };
		arrow.Textures = new Texture2D[5];
		for (int i = 0; i < 5; i++)
			arrow.Textures[i] = new Texture2D(2, 2);
		// The gem booster beside the start button.
		GameObject di = O(mm.MenuRootEl[5], "DinondIndi", typeof(Menu_DimondIndiSc));
		Menu_DimondIndiSc dis = di.GetComponent<Menu_DimondIndiSc>();
		O(di, "BoostTimeText:T");
		dis.MenuSwitch = new[] { O(di, "Closed"), O(di, "Opened:X") };
		dis.Btn = new[] { Btn(di, "GemToggle").GetComponent<Menu_BtnSc>(), Btn(dis.MenuSwitch[1], "GemAdd").GetComponent<Menu_BtnSc>(), Btn(dis.MenuSwitch[1], "GemRemove").GetComponent<Menu_BtnSc>() };
		dis.IndiAee = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			dis.IndiAee[i] = O(dis.MenuSwitch[1], "Indi_" + (i + 1) + ":R").transform;
			O(dis.IndiAee[i], "Boost_Dimpndindi_On:R");
		}
		// The special offer's sign and timer beside the shop button.
		GameObject so = O(mm.MenuRootEl[4], "SpecialOfferSign:S", typeof(SpecialOfferSign));
		Clips(so, 1f, "iSignAnim");
		so.GetComponent<SpecialOfferSign>().spriteRenderer = so.GetComponent<SpriteRenderer>();
		GameObject tsu = O(mm.MenuRootEl[4], "TimerStartUp:T", typeof(TimerStartUp));
		tsu.GetComponent<TimerStartUp>().timer = tsu.GetComponent<TextMesh>();
		// The menu's mini shop (Gui_InRunInappSc) and the sub menus (boost list, shop list, characters, score, level-up).
		MiniShop(O(ui, "MainM_RunInApp", typeof(Gui_InRunInappSc)), false);
		SubMenus(mc.GetComponent<Menu_SubMenuSc>(), ui);
		Layout(mc.GetComponent<Menu_SubMenuSc>(), ui);
	}

	// Menu_ScaleSc on the Menu Camera fits the menu's frame to the screen: the lower and upper corner pieces shrink until their
	// inner edges (ScalePoints 0/1 and 4/3) stop overlapping, the slider grows from the lower bar up to the upper pieces, and the
	// slide list's visible band (Menu_SubMenuSc.ArrayBounds) is set from it.
	static void Layout(Menu_SubMenuSc sm, GameObject ui)
	{
		Menu_ScaleSc s = O(null, "Menu Camera", typeof(Menu_ScaleSc)).GetComponent<Menu_ScaleSc>();
		GameObject l = O(ui, "Layout");
		s.AnchorElements = new[] { Tr(l, "LowerBar"), Tr(l, "LowerLeft"), Tr(l, "LowerRight") };
		s.AnchorElements2 = new[] { Tr(l, "UpperRight"), Tr(l, "UpperLeft") };
		s.AnchorElements3 = new[] { Tr(l, "Slider"), Tr(l, "SliderRight"), Tr(l, "EdgeLeft"), Tr(l, "EdgeRight") };
		s.CharBtns = new[] { Tr(l, "CharBtnLeft"), Tr(l, "CharBtnRight") };
		s.ScalePoints = new[] { O(s.AnchorElements[2], "InnerEdge").At(-2f, 0f).transform, O(s.AnchorElements[1], "InnerEdge").At(2f, 0f).transform,
			O(s.AnchorElements3[0], "Top").At(0f, 1f).transform, O(s.AnchorElements2[1], "InnerEdge").At(2f, -0.1f).transform,
			O(s.AnchorElements2[0], "InnerEdge").At(-2f, 0f).transform, s.AnchorElements[0], O(s.AnchorElements[1], "Top").At(0f, 0.1f).transform };
		s.SlideMiddlePoint = Tr(l, "SlideMiddle");
		s.SlideMenu = sm;
	}

	static Transform MenuParticle(string name)
	{
		GameObject p = O(null, name, typeof(MenuSoulParticleFx));
		O(p, "Particle System:P");
		p.GetComponent<MenuSoulParticleFx>().Speed = 1f;
		return Prefab(null, p).transform;
	}

	// Gui_InRunInappSc: its three option menus (one, two, three options), each with texts, buttons and a cancel button.
	static void MiniShop(GameObject go, bool gui)
	{
		Gui_InRunInappSc s = go.GetComponent<Gui_InRunInappSc>();
		Camera cam = gui ? guiCam : menuCam;
		go.transform.position = cam.transform.position + new Vector3(0f, 0f, 1.5f);
		s.Cam = cam;
		s.SourceScale = O(go, "SourceScale").transform;
		s.freeGemsBtn = O(go, "FreeGemsBtn:B").GetComponent<BoxCollider>();
		s.btnMats = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
		s.InAppMenus = new InAppMenu[3];
		for (int m = 0; m < 3; m++)
		{
			InAppMenu menu = new InAppMenu();
			menu.Root = O(go, "InAppMenu_" + (m + 1) + ":RX");
			menu.HeaderText = O(menu.Root, "HeaderText:T").At(0f, 0.8f).GetComponent<TextMesh>();
			menu.ScalebleElements = new[] { O(menu.Root, "LeftEdge:R").transform, O(menu.Root, "RightEdge:R").transform };
			menu.CancelBtn = O(menu.Root, "CancelBtn:K").At(1.6f, 0.6f).GetComponent<Menu_BtnSc>();
			menu.MenuText = new TextMesh[m + 1];
			menu.MenuBtn = new Menu_BtnSc[m + 1];
			for (int i = 0; i <= m; i++)
			{
				menu.MenuText[i] = O(menu.Root, "Option_" + (i + 1) + "/MainText:T").At(-1f, 0.3f - 0.3f * i).GetComponent<TextMesh>();
				O(menu.MenuText[i], "SubrText:T");
				menu.MenuBtn[i] = O(menu.Root, "Option_" + (i + 1) + "/OptionBtn:K").At(1.5f, 0.3f - 0.3f * i).GetComponent<Menu_BtnSc>();
				O(menu.MenuBtn[i], "btnText:T");
			}
			foreach (Menu_BtnSc b in menu.MenuBtn)
				b.OverrideCam = cam;
			menu.CancelBtn.OverrideCam = cam;
			s.InAppMenus[m] = menu;
		}
	}

	// The sub menus: the sliding list (boosts or shop items, in ArrayRoot), the character/level menu, the score menu and the
	// level-up menu. SlideM lies turned 90 degrees about X like the game's planes: its local +Z runs down the screen.
	static void SubMenus(Menu_SubMenuSc sm, GameObject ui)
	{
		GameObject slide = O(ui, "SlideM:RBX").At(0f, 0.55f);
		slide.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		slide.GetComponent<BoxCollider>().center = new Vector3(1f, 0f, 0.7f);
		slide.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.01f, 1.5f);
		sm.SlideM = slide.transform;
		O(slide, "SlideM_BorderArrow:R");
		O(slide, "ScalePoint").At(0f, 0f, -0.3f);
		O(slide, "ArrayRoot");
		O(slide, "ArrayLowPoint").At(0f, 0f, 1.45f);
		sm.ArrayBounds = new Vector2(-menuCam.transform.position.y, 0.9f);
		sm.MenuHeader = O(slide, "MenuHeader:T").At(0f, 0f, -0.35f).GetComponent<TextMesh>();
		sm.SliderIndi = O(slide, "SliderIndi:R").transform;
		sm.SliderBack = O(slide, "SliderBack:RX");
		sm.BackPlates = new[] { O(slide, "BackPlate:R").GetComponent<Renderer>() };
		sm.ScoreMenuElements = new[] { O(slide, "ScoreBack:R").transform };
		sm.CharMenuElements = new[] { O(slide, "CharBack:R").transform };
		sm.BtnMats = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
		sm.ClampZone = new Vector2(0f, 1f);
		sm.BoostDataSlotP = Slot("BoostSlot");
		sm.innAppSlotP = Slot("InAppSlot");
		sm.innAppSlotPStartUp = Slot("InAppSlotStartUp");
		// The character menu: its two tabs (rituals, abilities), the level dots and stars, the rewards and the pickups' levels.
		GameObject li = O(ui, "LevelIndi:X", typeof(Menu_LevelIndiSc));
		Menu_LevelIndiSc l = li.GetComponent<Menu_LevelIndiSc>();
		l.Btns = new[] { Btn(li, "Tab_Rituals").GetComponent<Menu_BtnSc>(), Btn(li, "Tab_Abilities").GetComponent<Menu_BtnSc>() };
		foreach (Menu_BtnSc b in l.Btns)
			O(b, "Text:T");
		l.submenus = new[] { O(li, "Rituals"), O(li, "Abilities") };
		l.PickUpStatusHolders = new Transform[6];
		for (int i = 0; i < 6; i++)
			l.PickUpStatusHolders[i] = RewardItem(O(l.submenus[1], "PickUp_" + i + ":R")).transform;
		LevelTexts(li, out l.CurLevel, out l.NextLevel, out l.LevelRewardText, 4);
		O(l.LevelRewardText[3].transform.parent, "Level_Max:R");
		O(l.LevelRewardText[3].transform.parent, "Level_MaxShadow:R");
		l.characterNameInCharacterView = O(li, "CharName:T").transform;
		MusicButtons(O(li, "SounBtns"), false);
		l.RewardObj = RewardPrefab();
		l.ObjectiveDisplay = Objectives(l.submenus[0], false, true);
		Dots(li, out l.Dots, out l.DotM, out l.Stars, out l.StarsM);
		// The score menu.
		GameObject si = O(ui, "ScoreIndi:X", typeof(Menu_ScoreIndiSc));
		Menu_ScoreIndiSc sc = si.GetComponent<Menu_ScoreIndiSc>();
		sc.TextRef = new TextMesh[5];
		for (int i = 0; i < 5; i++)
			sc.TextRef[i] = O(si, "ScoreText_" + i + ":T").At(-1.5f, 0.8f - 0.15f * i).GetComponent<TextMesh>();
		sc.multiText = O(si, "MultiText:T").GetComponent<TextMesh>();
		sc.sideElements = new[] { O(si, "SideLeft").transform, O(si, "SideRight").transform };
		sc.ObjectiveDisplay = Objectives(si, false, false);
		// The level-up menu.
		GameObject lu = O(ui, "LevelUpIndi:X", typeof(Menu_LevelUpSc));
		Menu_LevelUpSc u = lu.GetComponent<Menu_LevelUpSc>();
		u.BackPlate = O(lu, "BackPlate:RX").transform;
		LevelTexts(lu, out u.CurLevel, out u.NextLevel, out u.LevelRewardText, 5);
		u.RewardObj = l.RewardObj;
		u.rewardParticle = Prefab(null, O(null, "RewardParticle:P")).transform;
		u.scaleAnim = Curve(0, 0, 0.5f, 1.2f, 1, 1);
		u.ObjectiveDisplay = Objectives(lu, false, false);
		Dots(lu, out u.Dots, out u.DotM, out u.Stars, out u.StarsM);
		sm.ScoreIndi = si;
		sm.LevelIndi = li;
		sm.LevelUpIndi = lu;
	}

	static Transform Slot(string name)
	{
		GameObject s = O(null, name);
		foreach (string n in new[] { "BoostName:T", "BoostDiscription:T", "BoostPlate:R", "BoostPlate/Badge:R", "BoostCost:T", "SoulIcon_2:R", "GemIcon:R", "BoostCostGem:T", "Boost_PriceBack_2:R" })
			O(s, n);
		O(O(s, "SlideM_Btn:K"), "BoostName:T");
		O(O(s, "SlideM_Btn2:K").At(0.8f, 0f), "BoostName:T");
		return Prefab(null, s).transform;
	}

	static GameObject RewardItem(GameObject r)
	{
		foreach (string n in new[] { "ObjectiveText:T", "ObjectiveTextShadow:T", "LevelPlane:R", "LevelText:T" })
			O(r, n);
		return r;
	}

	// One reward object serves the character menu (renderer, texts, LevelPlane, LevelText) and the level-up menu (RewardSlotRoot).
	static GameObject RewardPrefab()
	{
		GameObject r = RewardItem(O(null, "RewardObj:R"));
		RewardItem(O(r, "RewardSlotRoot:R"));
		return Prefab(null, r);
	}

	static void LevelTexts(GameObject parent, out TextMesh[] cur, out TextMesh[] next, out TextMesh[] reward, int rewards)
	{
		cur = new[] { C<TextMesh>(parent, "CurLevel:T"), C<TextMesh>(parent, "CurLevelShadow:T") };
		next = new[] { C<TextMesh>(parent, "NextLevel:T"), C<TextMesh>(parent, "NextLevelShadow:T") };
		reward = new TextMesh[rewards];
		for (int i = 0; i < rewards; i++)
			reward[i] = C<TextMesh>(parent, "RewardHeader/LevelRewardText_" + i + ":T");
	}

	static void Dots(GameObject parent, out MeshFilter[] dots, out Mesh[] dotM, out MeshFilter[] stars, out Mesh[] starsM)
	{
		dots = new MeshFilter[14];
		for (int i = 0; i < 14; i++)
			dots[i] = C<MeshFilter>(parent, "Dots/Dot_" + i + ":RF");
		stars = new MeshFilter[3];
		for (int i = 0; i < 3; i++)
		{
			stars[i] = C<MeshFilter>(parent, "Stars/Star_" + i + ":RF");
			O(stars[i], "Level_StarParticle:P");
		}
		dotM = new[] { new Mesh(), new Mesh() };
		starsM = new[] { new Mesh(), new Mesh() };
	}

	// Three objective displays ("Objective1..3": the name's last digit is the task's index), each on a free band between the
	// rows of the button grid; their skip buttons (made from Gui_RessurectWindow's skipBtnPref) land beside them.
	static Menu_ObjectiveDisplaySc[] Objectives(object parent, bool gui, bool showSkip)
	{
		Camera cam = gui ? guiCam : menuCam;
		Menu_ObjectiveDisplaySc[] a = new Menu_ObjectiveDisplaySc[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject o = O(parent, "Objective" + (i + 1), typeof(Menu_ObjectiveDisplaySc));
			o.transform.position = cam.transform.position + new Vector3(-0.6f, 0.43f - 0.285f * i, 2f);
			Menu_ObjectiveDisplaySc d = o.GetComponent<Menu_ObjectiveDisplaySc>();
			O(o, "Level_StarParticle:P");
			d.Caps = new[] { O(o, "Cap_0:R").transform, O(o, "Cap_1:R").transform };
			d.Bar = O(o, "Bar:R").transform;
			d.DescriptionText = O(o, "DescriptionText:T").GetComponent<TextMesh>();
			d.Stars = new[] { O(o, "Star_On:R").transform, O(o, "Star_Off:R").transform };
			d.bars = new[] { O(o, "Bar_A:R"), O(o, "Bar_B:R") };
			d.isShowSkip = showSkip;
			if (gui)
			{
				d.SkipBtn = O(o, "SkipBtn");
				O(d.SkipBtn, "Btn:K").GetComponent<Menu_BtnSc>().OverrideCam = guiCam;
				d.SkipBtn.transform.localPosition = new Vector3(0.536f, -0.001f, -0.021f);
			}
			a[i] = d;
		}
		return a;
	}

	static void MusicButtons(GameObject holder, bool gui)
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject b = O(holder, (i == 0 ? "MusicBtn" : "SoundBtn") + ":K", typeof(Menu_MusicBtnSc)).At(-0.3f - 0.45f * i, -0.85f);
			b.GetComponent<Menu_MusicBtnSc>().thisMusic = i == 0;
			b.GetComponent<Menu_MusicBtnSc>().rend = new Renderer[] { O(b, "On:R").GetComponent<Renderer>(), O(b, "Off:R").GetComponent<Renderer>() };
			if (gui)
				b.GetComponent<Menu_BtnSc>().OverrideCam = guiCam;
		}
	}

	// The popups, at the indices the code calls; each a prefab (PopUpControlSc instantiates it in front of the Menu Camera) with
	// Pop_Text, Pop_Text2, Pop_Image and a close button Pop_Btn, or its own script's buttons (Btns) on the bottom row.
	static void Popups()
	{
		PopUpControlSc pc = O(null, "PopupControl", typeof(PopUpControlSc)).GetComponent<PopUpControlSc>();
		// The popups' scripts (SkipBtn, FreBtn) hide their parent's first child when it has more: an empty one comes first.
		O(pc, "Bottom");
		O(pc, "BlackPlate:R");
		pc.MMSc = C<Menu_MainSc>(null, "MenuControl");
		pc.PopUpArray = new Transform[25];
		for (int i = 0; i < 25; i++)
		{
			string name = i == 11 ? "PopUpMesh_RecivedGiftGem" : i == 12 ? "PopUpMesh_RecivedGiftSoul" : i == 17 ? "PopUpMesh_QuestReward" : i == 20 ? "PopUpMesh_CustomGiftGem" : "PopUp_" + i;
			GameObject p = O(null, name + ":R");
			O(p, "Pop_Text:T", typeof(LocalTextWrap)).At(0f, 0.3f).GetComponent<TextMesh>().text = i == 0 ? "POPUP_RATE" : "POPUP_" + i;
			O(p, "Pop_Text2:T").At(0f, 0.1f);
			O(p, "Pop_Image:R");
			Type script = i == 0 ? typeof(RatePopupSc) : i == 10 ? typeof(GiftPopupSc) : i == 13 ? typeof(GSPConnectPopupSc) : i == 14 ? typeof(GSPDisconnectPopupSc1) : i == 18 ? typeof(GSPQuestReward)
				: i == 19 ? typeof(AndroidQuitPop) : i == 22 ? typeof(SkipBtn) : i == 23 ? typeof(CrossPromoSc) : null;
			if (script == null && i != 4 && i != 21 && i != 24)
				O(p, "Pop_Btn:Q").At(0f, -0.85f);
			if (script != null)
			{
				p.AddComponent(script);
				int n = i == 10 ? 6 : i == 18 ? 1 : i == 22 ? 3 : 2;
				Menu_BtnPopSc[] btns = new Menu_BtnPopSc[n];
				for (int b = 0; b < n; b++)
					btns[b] = O(p, "Btn_" + b + ":Q").At(-1.5f + 0.6f * b, -0.85f).GetComponent<Menu_BtnPopSc>();
				script.GetField("Btns").SetValue(p.GetComponent(script), btns);
			}
			if (i == 10)
			{
				GiftPopupSc g = p.GetComponent<GiftPopupSc>();
				g.Headettext = C<TextMesh>(p, "Header:T");
				g.valueText = C<TextMesh>(p, "Value:T");
				g.trans = new[] { O(p, "SoulsIcon:R").transform, O(p, "GemsIcon:R").transform };
			}
			if (i == 22)
				p.GetComponent<SkipBtn>().gemsCostTextmesh = C<TextMesh>(p, "GemsCost:T");
			if (i == 21)
				PromoPopup(p);
			if (i == 24)
			{
				// The Creature Seekers promotion (CrossPromoKidsSc) on its canvas: the free and the reward variants' parts, the
				// picture (the dog's), and the open-game and close buttons wired to the script's methods.
				CrossPromoKidsSc k = p.AddComponent<CrossPromoKidsSc>();
				k.myCanvas = UiCanvas(p);
				k.FreeVariants = new[] { O(k.myCanvas, "FreeVariant") };
				k.PaidVariants = new[] { O(k.myCanvas, "RewardVariant:X") };
				k.img = O(k.myCanvas, "KidsPromo", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
				k.img.sprite = k.dog = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
				C<TextMesh>(p, "Pop_Text").text = "";
				UiBtn(O(k.myCanvas, "KidsOpenGameBtn").At(-100f, 0f), k, "OpenGame");
				UiBtn(O(k.myCanvas, "KidsCloseBtn").At(100f, 0f), k, "Close");
			}
			pc.PopUpArray[i] = Prefab(null, p).transform;
		}
	}

	// Popup 21, the Spirit Run Online promotion (CrossPromoMultiplayerSc) on its canvas: the picture, the status text, and the
	// download, collect and close buttons, each wired to the script's method.
	static void PromoPopup(GameObject p)
	{
		CrossPromoMultiplayerSc s = p.AddComponent<CrossPromoMultiplayerSc>();
		s.myCanvas = UiCanvas(p);
		s.promo = O(s.myCanvas, "Promo", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		s.promos = new[] { Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f)) };
		s.promos[0].name = "SpiritRunOnline";
		s.show_back_up = new[] { false };
		s.statusTest = O(s.myCanvas, "Status", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		s.back_up = O(s.myCanvas, "BackUp");
		s.reward = O(s.myCanvas, "Reward");
		// Its title: a localized text (LocalText), a little smaller in German (LocalScaleFix); the popup's own Pop_Text stays empty.
		C<TextMesh>(p, "Pop_Text").text = "";
		GameObject title = O(s.myCanvas, "Title", typeof(RectTransform), typeof(LocalText), typeof(LocalScaleFix)).At(0f, 150f);
		typeof(Text).GetField("m_Text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(title.GetComponent<LocalText>(), "POPUP_21");
		FieldInfo lf = typeof(LocalScaleFix).GetField("localization", BindingFlags.Instance | BindingFlags.NonPublic);
		Array scales = Array.CreateInstance(lf.FieldType.GetElementType(), 1);
		object german = Activator.CreateInstance(lf.FieldType.GetElementType());
		german.GetType().GetField("language").SetValue(german, "German");
		german.GetType().GetField("localScale").SetValue(german, new Vector3(0.8f, 0.8f, 0.8f));
		scales.SetValue(german, 0);
		lf.SetValue(title.GetComponent<LocalScaleFix>(), scales);
		s.downloadBtn = UiBtn(O(s.myCanvas, "DownloadBtn").At(-100f, 0f), s, "OpenGame");
		s.collectBtn = UiBtn(O(s.myCanvas, "CollectBtn").At(0f, 0f), s, "RewardCollect");
		UiBtn(O(s.myCanvas, "CloseBtn").At(100f, 0f), s, "Close");
	}

	// A canvas that the Menu Camera sees, in canvas units of 1/250 of the world's.
	static Canvas UiCanvas(GameObject parent)
	{
		Canvas c = O(parent, "Canvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
		c.worldCamera = menuCam;
		c.transform.localScale = Vector3.one * 0.004f;
		return c;
	}

	// A UI button (Image, Button) whose click calls the target's method with its argument, as the Inspector wires it.
	static RectTransform UiBtn(GameObject go, UnityEngine.Object target, string method, object arg = null)
	{
		RectTransform rt = Add<RectTransform>(go);
		rt.sizeDelta = new Vector2(50f, 30f);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		b.onClick.AddPersistentListener(target, method, arg ?? b);
		return rt;
	}

	// The menu's UI canvas: the Facebook like button (DataSender opens the page), the cross-promotion button (it opens popup 21),
	// the rate button (popup 0) and the kids cross-promotion button (popup 24), each on its own cell of the menu's button grid.
	static void MenuCanvas()
	{
		Canvas cv = UiCanvas(O(null, "MenuUI"));
		GameObject fb = Btn(cv, "FacebookLikeBtn:A", false, typeof(RectTransform));
		UiBtn(fb, C<DataSender>(null, "Main Camera/ShotCamera"), "FaceBookLikePage").gameObject.AddComponent<FacebookLikeBtn>();
		GameObject cp = Btn(cv, "CrossPromoBtn:A", false, typeof(RectTransform));
		O(cp, "Particles:P");
		UiBtn(cp, C<PopUpControlSc>(null, "PopupControl"), "CallPopUp", 21).gameObject.AddComponent<CrossPromoBtn>();
		CrossPromoBtn cpb = cp.GetComponent<CrossPromoBtn>();
		cpb.countryTest = C<CountryTest>(null, "MenuControl");
		cpb.offerwallMeshRenderer = O(cp, "Offerwall:RB").GetComponent<MeshRenderer>();
		cpb.offerwallBoxCollider = cp.transform.FindChild("Offerwall").GetComponent<BoxCollider>();
		UiBtn(Btn(cv, "RateBtn:R", false, typeof(RectTransform)), C<PopUpControlSc>(null, "PopupControl"), "CallPopUp", 0);
		UiBtn(Btn(cv, "KidsPromoBtn:R", false, typeof(RectTransform)), C<PopUpControlSc>(null, "PopupControl"), "CallPopUp", 24);
	}

	// The game GUI (GuiCamera): score and souls, the boost meter and the morph button, the distance meter, the objective note,
	// the pause menu (TempPauseBtn), the resurrect window and the in-run mini shop.
	static void GameGui()
	{
		GameObject gg = O(null, "GameGui", typeof(Core_GuiControlSc), typeof(TempPauseBtn));
		gg.transform.position = guiCam.transform.position + new Vector3(0f, 0f, 2f);
		Core_GuiControlSc g = gg.GetComponent<Core_GuiControlSc>();
		string[] parts = { "GuiPart_TopLeft", "GuiPart_BottomRight", "GuiPart_TopRight", "GuiPart_Right", "GuiPart_BottomLeft", "GuiPart_Distance", "GuiPart_Objective" };
		g.GuiParts = new Transform[7];
		for (int i = 0; i < 7; i++)
			g.GuiParts[i] = O(gg, parts[i]).transform;
		O(g.GuiParts[0], "ScoreText:T").At(0.2f, -0.1f);
		O(g.GuiParts[0], "SoulsText:T").At(0.2f, -0.25f);
		O(g.GuiParts[0], "CoinAnimTrg").At(0.1f, -0.25f);
		foreach (string n in new[] { "Gui_ShieldIcon:R", "Gui_RunIcon:R", "Gui_MagnetIcon:R" })
			O(g.GuiParts[0], n);
		O(g.GuiParts[4], "GuiPart_Boostactive:R");
		O(g.GuiParts[4], "GuiPart_BoostIndicator:R");
		g.BoostRoot = O(g.GuiParts[4], "BoostRoot").transform;
		g.boostParticle = O(g.GuiParts[4], "BoostParticle:P").GetComponent<ParticleSystem>();
		g.ScoreDisplayMF = O(g.GuiParts[0], "ScoreDisplay:RF").GetComponent<MeshFilter>();
		g.ScoreDisplayEl = new[] { new Mesh(), new Mesh(), new Mesh(), new Mesh() };
		g.dm_Checkpoints = new[] { 100, 250, 500, 1000 };
		foreach (string n in new[] { "DistanceText:T", "GemText:T", "GemPlane:R" })
			O(g.GuiParts[5], n);
		foreach (string n in new[] { "Plane:R", "AvatarDisplay:R", "CompletedText:T", "Objective Text:T" })
			O(g.GuiParts[6], n);
		C<TextMesh>(g.GuiParts[6], "CompletedText").text = "Ritual completed!";
		g.BoostIconsFormat = new Transform[4];
		for (int n = 1; n <= 4; n++)
		{
			GameObject f = O(null, "BoostIcons_" + n);
			for (int k = 1; k <= n; k++)
				O(f, "BoostIcon_" + k + ":R");
			g.BoostIconsFormat[n - 1] = Prefab(null, f).transform;
		}
		// The pause button and the morph button (Core_GuiControlSc finds GuiPart_PauseBtn/MorphBtn and GuiPart_BoostFrontPlate/GameGuiGlow).
		GameObject pauseGroup = O(gg, "GuiPart_PauseBtn");
		Menu_BtnSc pauseBtn = Btn(pauseGroup, "PauseBtn", true).GetComponent<Menu_BtnSc>();
		Btn(pauseGroup, "MorphBtn", true).GetComponent<Menu_BtnSc>().enabled = false;
		O(gg, "GuiPart_BoostFrontPlate/GameGuiGlow:R");
		g.tut = C<Core_TutorialControlSc>(null, "TutorialControl");
		// The tutorial's skip panel (placed at the top of the screen by Core_GuiControlSc): its button's click calls PressSkip.
		GameObject sk = O(gg, "SkipPlane", typeof(SkipOrHellInCode), typeof(Canvas));
		sk.GetComponent<Canvas>().worldCamera = guiCam;
		SkipOrHellInCode skip = sk.GetComponent<SkipOrHellInCode>();
		skip.btn = Btn(sk, "SkipTutorialBtn", true).At(0.255f, -0.14f).GetComponent<Menu_BtnSc>();
		UiBtn(skip.btn.gameObject, skip, "PressSkip").sizeDelta = new Vector2(0.2f, 0.12f);
		skip.tut = g.tut;
		skip.tmpMenu = gg.GetComponent<TempPauseBtn>();
		g.skipPlane = skip;
		// The pause menu.
		TempPauseBtn tp = gg.GetComponent<TempPauseBtn>();
		C<Menu_MainSc>(null, "MenuControl").tmpPauseBtn = tp;
		tp.pauseBtn = pauseBtn;
		tp.Tutorial = g.tut;
		tp.TutAnims = O(null, "TutAnims");
		GameObject back = O(gg, "PauseMenu:RX");
		tp.Menu_BackPlate = back.transform;
		tp.SourceScale = O(gg, "PauseSourceScale").transform;
		tp.resBtn = Btn(gg, "ResumeBtn:KX", true).GetComponent<Menu_BtnSc>();
		tp.menuBtn = Btn(gg, "MenuBtn:KX", true).GetComponent<Menu_BtnSc>();
		tp.MenuElements = new Transform[5];
		for (int i = 0; i < 5; i++)
			tp.MenuElements[i] = O(back, "PauseText_" + i + ":T").At(-1.5f, 0.8f - 0.15f * i).transform;
		tp.sideElements = new[] { O(back, "SideLeft").transform, O(back, "SideRight").transform, O(back, "SideEdge").transform };
		MusicButtons(O(back, "SounBtns"), true);
		tp.ObjectiveDisplay = Objectives(back, true, true);
		tp.ConfPop = O(gg, "ConfirmPopUp:R");
		tp.ConfBtns = new[] { Btn(tp.ConfPop, "ConfirmYes:Q", true).GetComponent<Menu_BtnPopSc>(), Btn(tp.ConfPop, "ConfirmNo:Q", true).GetComponent<Menu_BtnPopSc>() };
		tp.MorphGO = O(gg, "MorphSplash:RX");
		tp.MorphBtn = Btn(tp.MorphGO, "MorphSplashBtn:Q", true).GetComponent<Menu_BtnPopSc>();
		O(tp.MorphGO, "MorphSplashText:T", typeof(LocalTextWrap)).GetComponent<TextMesh>().text = "TUT_MORPH";
		// The in-run skip popup of a task (SkipBtn with tempPauseBtn set): its parent's first child is an empty one.
		GameObject sph = O(gg, "SkipPopUpHolder");
		O(sph, "Bottom");
		GameObject sp = O(sph, "SkipPopUp:RX", typeof(SkipBtn));
		SkipBtn spb = sp.GetComponent<SkipBtn>();
		spb.tempPauseBtn = tp;
		spb.gemsCostTextmesh = C<TextMesh>(sp, "GemsCost:T");
		spb.Btns = new Menu_BtnPopSc[3];
		for (int b = 0; b < 3; b++)
			spb.Btns[b] = Btn(sp, "SkipPopUpBtn_" + b + ":Q", true).GetComponent<Menu_BtnPopSc>();
		tp.skipPopUp = sp;
		foreach (Menu_ObjectiveDisplaySc d in tp.ObjectiveDisplay)
			d.skipBtnPopUp = spb;
		// The resurrect window: its buttons, timer, prices, the "almost there" notes and the death screenshot's share button.
		GameObject rw = O(gg, "Gui_RessurectWindow", typeof(Menu_GuiRessurectSc));
		Menu_GuiRessurectSc r = rw.GetComponent<Menu_GuiRessurectSc>();
		g.resG = r;
		GameObject root = O(rw, "Root:X");
		r.pauseGroup = pauseGroup.transform;
		r.btnEl = new Transform[4];
		for (int i = 0; i < 4; i++)
			r.btnEl[i] = O(root, "BtnEl_" + i).transform;
		r.RessBtn = Btn(r.btnEl[1], "RessurectBtn", true).GetComponent<Menu_BtnSc>();
		r.SkipBtn = Btn(r.btnEl[3], "SkipBtn", true).GetComponent<Menu_BtnSc>();
		r.RVBtn = Btn(r.btnEl[2], "VideoBtn", true).GetComponent<Menu_BtnSc>();
		r.timerTm = C<TextMesh>(root, "Timer:T");
		r.PriceText = new[] { C<TextMesh>(root, "Price:T"), C<TextMesh>(root, "PriceShadow:T") };
		r.AnimatedTextMesh = new[] { C<TextMesh>(root, "Title:T"), C<TextMesh>(root, "TitleShadow:T") };
		r.btnAnim_C = Curve(0, 0.1f, 1, 0);
		r.btnAnim_A = Curve(0, 0.1f, 1, 0);
		r.note_root = O(root, "Notes:X");
		r.note_headerText = new[] { C<TextMesh>(r.note_root, "Header:T"), C<TextMesh>(r.note_root, "HeaderShadow:T") };
		GameObject note = O(null, "AlmostThereNote:T");
		O(note, "Shadow:T");
		O(note, "Icon:R");
		r.note_Prefab = Prefab(null, note).transform;
		r.photo = O(root, "Photo:RX");
		GameObject skipPref = O(null, "SkipObjectiveBtn");
		O(skipPref, "Btn:K");
		r.skipBtnPref = Prefab(null, skipPref);
		r.MM = C<Menu_MainSc>(null, "MenuControl");
		GameObject ssm = O(root, "ScreenShotMenu:X", typeof(ScreenShotMenu));
		ScreenShotMenu shot = ssm.GetComponent<ScreenShotMenu>();
		shot.shareBtn = Btn(ssm, "ShareBtn", true).GetComponent<Menu_BtnSc>();
		shot.btnPosWithVideo = shot.btnPosNoVideo = shot.shareBtn.transform.localPosition;
		shot.dataSender = C<DataSender>(null, "Main Camera/ShotCamera");
		r.screenshotMenu = shot;
		C<Core_CharacterControllerSc>(null, "CharacterController").screenShotMenu = shot;
		MiniShop(O(null, "Gui_RunInApp", typeof(Gui_InRunInappSc)), true);
		// The soul boost's particles fly to the souls counter.
		C<SoulBoostFx>(null, "FXContainer/Fx_SoulBoost").particleTrgPoint = Tr(g.GuiParts[0], "CoinAnimTrg");
		// The splash that fades out at the start (MenuSplashScreen on a UI Image).
		GameObject splash = O(null, "Canvas", typeof(Canvas));
		GameObject img = O(splash, "Splash", typeof(RectTransform), typeof(Image), typeof(MenuSplashScreen));
		img.GetComponent<Image>().material = new Material(Shader.Find("UI"));
		// The frame counter (FpsTemp writes its GUIText), the designer's balance calculator, and small UI pieces.
		O(null, "FPS", typeof(GUIText), typeof(FpsTemp));
		// The calculator's checkboxes are ticked: at its first frame it reads the runner's and coins' values and computes a 1000 m run
		// (score multiplier 1, a corner and its speed-up every 5 s, 35 souls a spawn: the middle of the coin control's 25..45).
		CalculatorSc calc = O(null, "Calculator", typeof(CalculatorSc)).GetComponent<CalculatorSc>();
		calc.GetCurrentStats = calc.GetCalculation = true;
		calc.Const_ScoreMulti = 1;
		calc.Const_CornerRate = 5f;
		calc.Const_CoinSpwn = 35;
		calc.Target_Distance = 1000f;
		O(C<Menu_SubMenuSc>(null, "MenuControl").ScoreIndi, "HashTag:T", typeof(HashTagScore));
		O(O(null, "MenuUI/FitText", typeof(FitScaleText)), "Text:T");
		GameObject promo = O(splash, "PromoImage", typeof(RectTransform), typeof(Image), typeof(ImageRndSellect));
		typeof(ImageRndSellect).GetField("sprites", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(promo.GetComponent<ImageRndSellect>(), new[] { Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f)) });
		typeof(ImageRndSellect).GetField("textColors", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(promo.GetComponent<ImageRndSellect>(), new[] { Color.white });
		typeof(ImageRndSellect).GetField("textShadowColors", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(promo.GetComponent<ImageRndSellect>(), new[] { Color.black });
		// The blend that covers the screen between the run and the menu.
		BlendControlSc blend = O(null, "BlendControl", typeof(BlendControlSc)).GetComponent<BlendControlSc>();
		blend.Objects = new[] { O(blend, "BlendPlane:RX") };
		blend.GlowAnim = Curve(0, 0, 0.5f, 1, 0.7f, 1);
		// The shader warm-up and the comic intro (four frames and a text; the skip button's Animator).
		ShaderWarmUpSc warm = O(null, "ShaderWarmup", typeof(ShaderWarmUpSc)).GetComponent<ShaderWarmUpSc>();
		O(warm, "warmPlane:R");
		warm.trgCam = mainCam;
		warm.Shaders = new[] { Shader.Find("Diffuse"), Shader.Find("Transparent") };
		Menu_IntroControlSc intro = O(null, "IntroSystem", typeof(Menu_IntroControlSc)).GetComponent<Menu_IntroControlSc>();
		GameObject iroot = O(null, "IntroRoot:X");
		iroot.transform.position = menuCam.transform.position + new Vector3(0f, 0f, 1f);
		intro.Root = iroot.transform;
		intro.Cam = menuCam;
		O(iroot, "BackPlate:R");
		intro.IntroAnim = new FrameAnimation[4];
		for (int i = 0; i < 4; i++)
			intro.IntroAnim[i] = new FrameAnimation { FrameTr = O(iroot, "Frame_" + i + ":R").transform, StartTime = 3f * i, Xpos = Curve(0, 2, 1, 0), Blend = Curve(0, 0, 1, 1) };
		intro.TextDisp = O(iroot, "IntroText:T").transform;
		intro.TextAnimPosX = Curve(0, 0, 1, 0);
		intro.TextAnimBlend = Curve(0, 0, 1, 1);
		intro.scaleAnchors = new[] { O(null, "IntroAnchorTop").transform, O(null, "IntroAnchorLeft").transform };
		intro.scaleAnchors[0].position = menuCam.transform.position + new Vector3(0f, 2f, 1f);
		intro.scaleAnchors[1].position = menuCam.transform.position + new Vector3(-4f, 0f, 1f);
		// The skip button over the intro (bottom right): its Animator hides it, its click calls SkipIntro.
		GameObject skipIntro = O(UiCanvas(iroot), "SkipIntroBtn", typeof(Animator)).At(350f, -200f);
		UiBtn(skipIntro, intro, "SkipIntro");
		intro.skipBtn = skipIntro.GetComponent<Animator>();
	}

	// InAppControl: the shop's logic with the billing and games bridges and the reachability check beside it.
	static void InApp()
	{
		GameObject ia = O(null, "InAppControl", typeof(Core_InAppControlSc), typeof(AndroidNativeReciverJs), typeof(GameServiceEventsSc),
			typeof(InternetReachabilityVerifier), typeof(GoogleBillingBridge), typeof(GooglePlayGamesBridge));
		Core_InAppControlSc ic = ia.GetComponent<Core_InAppControlSc>();
		ic.PredefinedInAppList = new List<InAppEntry>();
		string[] sku = { "soul_5000", "soul_15000", "soul_50000", "gems_10", "gems_30", "gems_100", "startup_1" };
		int[] value = { 5000, 15000, 50000, 10, 30, 100, 1 };
		for (int i = 0; i < sku.Length; i++)
		{
			InAppType type = i < 3 ? InAppType.Souls : i < 6 ? InAppType.Gems : InAppType.StartUp;
			string tex = (type == InAppType.Souls ? "Souls_" : type == InAppType.Gems ? "Gems_" : "StartUp_") + (i % 3 + 1);
			ic.PredefinedInAppList.Add(new InAppEntry { Description = sku[i], SubDescription = "", DisplayTexture = tex, DisplayPrice = "", BonusString = "", Type = type, Value = value[i], ReferenceId = sku[i], AndroidReferenceId = sku[i], AmazonReferenceId = sku[i] });
		}
		ic.SubM = C<Menu_SubMenuSc>(null, "MenuControl");
		ic.soulParticle = Tr(null, "MenuSoulParticle");
		ic.gemsParticle = Tr(null, "MenuGemParticle");
		ic.MainCam = mainCam;
		C<MenuSplashScreen>(null, "Canvas/Splash").inAppControll = ia;
		C<SpecialOfferSign>(C<Menu_MainSc>(null, "MenuControl").MenuRootEl[4], "SpecialOfferSign").innappController = ic;
	}

	// The assets loaded through Resources: the menu scene (MenuMesh), the character manifest and the characters' models.
	static void Prefabs()
	{
		GameObject mesh = O(null, "MenuMesh");
		GameObject camAnim = O(mesh, "CamAnim");
		Clips(camAnim, 2f, "BasePos", "Switch");
		// The menu camera's pivot sways a few degrees from side to side (TemoCam).
		GameObject pivot = O(camAnim, "pyramid-camera-bone/CamFix/MenuCamPivot", typeof(TemoCam)).At(0f, 0.45f, -1.3f);
		pivot.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
		// The altar's floor: the runner stands on it at the start of a run, before the first tile (the menu scene goes 2 s later).
		Ground(mesh, "AltarFloor", Vector3.zero, new Vector3(1f, 0.1f, 1f));
		PiramidFx pyr = O(mesh, "Pyramid", typeof(PiramidFx)).GetComponent<PiramidFx>();
		pyr.SoulsBalance = 100000;
		pyr.GlowLines = new Renderer[4];
		for (int i = 0; i < 4; i++)
			pyr.GlowLines[i] = C<Renderer>(pyr, "GlowLine_" + i + ":R");
		pyr.Dimonds = new GameObject[7];
		for (int i = 0; i < 7; i++)
			pyr.Dimonds[i] = O(pyr, "Dimond_" + i + ":R");
		// The menu scene's small effects: glow toward the camera, a torch's frames, a waterfall, a pulsing sprite.
		O(mesh, "AltarGlow:R", typeof(GlowSc));
		FireFxSc fire = O(mesh, "Torch:R", typeof(FireFxSc)).GetComponent<FireFxSc>();
		fire.TextureSequence = new[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
		fire.FrameStep = 0.1f;
		O(mesh, "WaterFall:R", typeof(WaterFallAnimSc)).GetComponent<WaterFallAnimSc>().Speed = 0.3f;
		O(mesh, "WaterFall:U", typeof(SoundMuteSc));
		O(mesh, "Sparkle:S", typeof(SpriteSineAnimation));
		Prefab("MenuMesh", mesh);
		// Characters: a free one, one for souls, one for gems, the promo one (its name is what CheckCrosSPromo looks for), one in-app.
		GameObject man = O(null, "CharacterManifest", typeof(CharacterManifestSc));
		BoostPower[] power = { BoostPower.SoulBonus, BoostPower.ShieldBoost, BoostPower.MagnetBoost, BoostPower.InviRunBoost, BoostPower.ScoreBonus };
		CharacterPriceType[] pt = { CharacterPriceType.Souls, CharacterPriceType.Souls, CharacterPriceType.Gems, CharacterPriceType.Promo, CharacterPriceType.Gems };
		int[] price = { 0, 5000, 50, 0, 0 };
		Character[] chars = new Character[CharacterNames.Length];
		for (int i = 0; i < chars.Length; i++)
		{
			string n = CharacterNames[i];
			string iap = i == 4 ? "char_" + n.ToLowerInvariant() : "";
			chars[i] = new Character { Name = n, IOSName = n, NamePrefix = "", AvatarTexture = "Avatar_" + n, MainMesh = "Char_" + n, MorfMesh = "Morf_" + n, BoostPower = power[i],
				BoostSlots = Math.Min(i + 1, 3), SoundGroup = i, FxColor = new Color(0.3f, 0.8f, 1f, 1f), FxScale = 1f, Price = price[i], PriceType = pt[i], InShop = true, Free = i == 0,
				InAppRefrence = iap, AndroidInAppRefrence = iap };
			Model("Characters/Char_" + n, "Base HumanSpine4", "Base HumanLDigit11", "Base HumanRDigit11");
			Model("Characters/Morf_" + n, "DogSpine3", "DogLLegDigit01", "DogRLegDigit01");
		}
		man.GetComponent<CharacterManifestSc>().GameCharacters = chars;
		Prefab("CharacterManifest", man);
	}

	// A character's (or its beast form's) model: child 0 carries the Animation, its child "Renderer" the renderer, and the bones
	// that FxControlSc.ScanRig takes as the effects' anchors.
	static void Model(string path, params string[] bones)
	{
		GameObject m = O(null, path.Substring(path.LastIndexOf('/') + 1));
		GameObject body = O(m, "Model");
		Clips(body, 1f, "IdleSpawn", "Idle", "Spawn", "Run", "Jump", "Slide", "Slip", "Morph", "Morph_2", "Dead_1", "Dead_2", "Dead_3");
		O(body, "Renderer:R");
		foreach (string b in bones)
			O(body, "Rig/" + b);
		Prefab(path, m);
	}

	// The tiles: one prefab for every row of the tile manifest, by its Kind (the fourth column), with its rails, a solid ground
	// under them for the runner's rigidbody, and its spawn points or obstacle.
	static void Tiles()
	{
		TextAsset manifest = (TextAsset)Resources.Load("TileSetManifest");
		string[] lines = manifest.text.Split('\n');
		for (int i = 2; i < lines.Length; i++)
		{
			string[] f = lines[i].Trim().Split(',');
			if (f.Length < 4)
				continue;
			string kind = f[3];
			GameObject t = O(null, f[2], typeof(Core_Tile_ControlSc));
			Core_Tile_ControlSc tc = t.GetComponent<Core_Tile_ControlSc>();
			tc.PickUpMod = PickUpMod.PickUpAndCoins;
			tc.TriggerDistance = 3f;
			tc.CoinSetup = new[] { kind == "obstacle_left" ? CoinSet.Obstacle : CoinSet.Free, CoinSet.Free, kind == "obstacle_right" ? CoinSet.Obstacle : CoinSet.Free };
			Core_Tile_RailsSc r = O(t, "Rails", typeof(Core_Tile_RailsSc)).GetComponent<Core_Tile_RailsSc>();
			bool corner = kind.StartsWith("corner") || kind == "junction";
			r.CurvePath = corner ? new[] { new Vector3(0f, 0f, 0f), new Vector3(0.75f, 0f, 0f), new Vector3(1.5f, 0f, 0f) } : new[] { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) };
			r.CornerPath_Left = kind == "corner_left" || kind == "junction" ? new[] { new Vector3(1f, 0f, 0f), new Vector3(1.354f, 0f, 0.146f), new Vector3(1.5f, 0f, 0.5f), new Vector3(1.5f, 0f, 1f) } : new Vector3[0];
			r.CornerPath_Right = kind == "corner_right" || kind == "junction" ? new[] { new Vector3(1f, 0f, 0f), new Vector3(1.354f, 0f, -0.146f), new Vector3(1.5f, 0f, -0.5f), new Vector3(1.5f, 0f, -1f) } : new Vector3[0];
			r.CoinPath = r.LocalPath = r.CoinPathLocal = r.CornerPathLocal_Left = r.CornerPathLocal_Right = new Vector3[0];
			Ground(t, "Ground", corner ? new Vector3(0.85f, 0f, 0f) : new Vector3(1f, 0f, 0f), corner ? new Vector3(1.7f, 0.1f, 0.4f) : new Vector3(2f, 0.1f, 0.4f));
			if (r.CornerPath_Left.Length > 0)
				Ground(t, "GroundLeft", new Vector3(1.5f, 0f, 0.55f), new Vector3(0.4f, 0.1f, 1.1f));
			if (r.CornerPath_Right.Length > 0)
				Ground(t, "GroundRight", new Vector3(1.5f, 0f, -0.55f), new Vector3(0.4f, 0.1f, 1.1f));
			if (kind == "straight_spawns")
			{
				// A shadow (or, in the lava land, a heat) the runner passes through (ShadowCasterSc).
				GameObject sh = O(t, "ShadowCaster", typeof(SphereCollider), typeof(ShadowCasterSc)).At(1.5f, 0.1f, 0f);
				sh.GetComponent<SphereCollider>().isTrigger = true;
				sh.GetComponent<SphereCollider>().radius = 0.3f;
				sh.GetComponent<ShadowCasterSc>().castHeat = f[0] == "3";
				sh.GetComponent<ShadowCasterSc>().heatPow = 0.8f;
				O(t, "PickUpSpawn").At(1f, 0f, 0f);
				O(t, "SoulShardSpawn").At(1.5f, 0f, 0f);
				O(t, "BirdSpwn").At(1f, 0.3f, 0f);
			}
			if (kind.StartsWith("obstacle"))
			{
				GameObject ob = O(t, "Obstacle:R", typeof(BoxCollider), typeof(ObstacleTriggerSc)).At(1f, 0.05f, kind == "obstacle_left" ? 0.08f : -0.08f);
				ob.GetComponent<BoxCollider>().isTrigger = true;
				ob.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.05f);
				ob.GetComponent<ObstacleTriggerSc>().MyTriggerType = TriggerType.Crush;
			}
			if (kind == "zone_start")
			{
				GameObject sky = O(t, "SkyboxChanger", typeof(BoxCollider), typeof(SkyboxChanger)).At(1f, 0.1f, 0f);
				sky.GetComponent<BoxCollider>().isTrigger = true;
				sky.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.2f, 0.4f);
				sky.GetComponent<SkyboxChanger>().ChangeType = f[0] == "4" ? skyboxChangeType.IceSkybox : skyboxChangeType.HeatSkybox;
			}
			Prefab("Environment/TileSet_" + f[0] + "/" + f[2], t);
		}
		// The tutorial's scenarios on these tiles: dodge, souls, beast form, pickup, end.
		Core_TutorialControlSc tut = C<Core_TutorialControlSc>(null, "TutorialControl");
		tut.ApprovedEmptyTiles = new[] { 1, 3 };
		tut.Tutorial = new[]
		{
			Scenario("Dodge", TutScript.CompleteTut1, "TUT_DODGE", TutAnim.ArrowLtoR, 1, 3, 71, 3, 72, 4),
			Scenario("Souls", TutScript.CompleteTut2, "TUT_SOULS", TutAnim.None, 1, 3, 4, 1),
			Scenario("Morph", TutScript.Morph, "TUT_MORPH", TutAnim.FingerTap, 1, 3, 4),
			Scenario("Pickup", TutScript.Pickup, "TUT_PICKUP", TutAnim.None, 1, 2, 3),
			Scenario("End", TutScript.EndTutorial, "TUT_DONE", TutAnim.None, 1, 3)
		};
		tut.Tutorial[1].TilesArr[1].TileSouls = tut.Tutorial[1].TilesArr[2].TileSouls = 10;
		tut.Tutorial[1].TilesArr[1].TileSoulsLine = 0;
		tut.Tutorial[1].TilesArr[2].TileSoulsLine = 2;
	}

	static void Ground(GameObject tile, string name, Vector3 center, Vector3 size)
	{
		BoxCollider b = O(tile, name, typeof(BoxCollider)).GetComponent<BoxCollider>();
		b.center = center - new Vector3(0f, size.y * 0.5f, 0f);
		b.size = size;
	}

	// Tiles are straights of land 1 by id, or 7x for its obstacle tile x.
	static TutScenario Scenario(string name, TutScript script, string msg, TutAnim anim, params int[] tiles)
	{
		TutTile[] t = new TutTile[tiles.Length];
		for (int i = 0; i < tiles.Length; i++)
			t[i] = new TutTile { TileIndex = tiles[i] > 70 ? new Vector3(1, 7, tiles[i] - 70) : new Vector3(1, 1, tiles[i]), TileStartFlag = i == 0, TileSoulsLine = 4 };
		return new TutScenario { ScenarioName = name, TutScript = script, TilesArr = t, MsgArr = new[] { new TutMsg { Text = msg, StartTime = 0.1f, Length = 2f, ShowAnimation = anim } } };
	}

	// What Unity's serializer gives every script field the scene leaves unset (the engine's InitSerialized: empty strings, arrays and
	// lists, new instances of [Serializable] classes), and here a blank placeholder for art (material, texture, mesh, sound, shader,
	// font; one in an empty array of art) and a plain rising curve for an empty AnimationCurve.
	static void Fill()
	{
		foreach (GameObject go in made.ToArray())
			if (go != null)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					PlayerLoop.InitSerialized(mb, Placeholder);
	}

	static bool Art(Type e)
	{
		return e == typeof(Material) || e == typeof(Texture) || e == typeof(Texture2D) || e == typeof(Mesh) || e == typeof(AudioClip) || e == typeof(Shader);
	}

	static object Placeholder(Type t, object v)
	{
		if (v is AnimationCurve curve && curve.length == 0)
			return Curve(0, 0, 1, 1);
		if (v is Array a && a.Length == 0 && Art(a.GetType().GetElementType()))
			return Array.CreateInstance(a.GetType().GetElementType(), 1);
		if (v != null)
			return v;
		if (t == typeof(Material))
			return new Material(Shader.Find("Diffuse"));
		if (t == typeof(Texture) || t == typeof(Texture2D))
			return new Texture2D(2, 2);
		if (t == typeof(Mesh))
			return new Mesh();
		if (t == typeof(AudioClip))
			return new AudioClip("Placeholder", 1f);
		if (t == typeof(Shader))
			return Shader.Find("Diffuse");
		if (t == typeof(Font))
			return font;
		return null;
	}
}

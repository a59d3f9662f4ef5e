using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Marathon;

namespace Play
{
	/// <summary>
	/// The build's two scenes, laid out in code the way the scene files hold them: 0 "boot" (the
	/// objects that live across loads) and 1, the game scene. Every serialized reference is filled:
	/// the links between the game's components explicitly, the plain widgets (Text, Button, Image,
	/// child objects, arrays) by Fill from each component's public fields.
	/// </summary>
	public static class Scene
	{
		// Game components the scene holds once: fields of their type are linked to that instance.
		static readonly Dictionary<Type, Component> once = new Dictionary<Type, Component>();

		// Objects named by fields that the code shows on demand: they start inactive.
		static readonly HashSet<string> hidden = new HashSet<string> {
			"skipButton", "reloadTouchObject", "rageBG", "deathModeBG", "tutorialBird", "effectSun",
			"renderTextureCamera", "rankInfoView", "rankPanel", "reloadAlert", "newRecordImage",
			"tutorialCheckMark", "autoShotFakeButtons", "ballonAccessary", "balloonLeftObject",
			"balloonRightObject", "newMark", "upMark", "itemRankInfoPanel",
		};

		// Array fields: how many entries the code indexes (others get 4).
		static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> {
			{ "rankMarks", 8 }, { "rankInfoCells", 8 }, { "rouletteItems", 8 },
		};

		public static void Layout(int index)
		{
			once.Clear();
			if (index == 0)
				Boot();
			else
				Game();
		}

		static void Boot()
		{
			Obj("WebClientCenter", null).AddComponent<WebClientCenter>().baseURL = Host.ServerUrl;
			EngineHost.LoadLevel(1);
		}

		static void Game()
		{
			GameObject camera = Obj("Main Camera", null);
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();

			One<AudioController>(Obj("AudioController", null));
			GameObject gcObject = Obj("GameController", null);
			GameController gc = One<GameController>(gcObject);
			// UIController.Start enables the tutorial while it is not done.
			One<TutorialScene>(gcObject).enabled = false;
			PrefebsController prefebs = One<PrefebsController>(Obj("PrefebsController", null));
			One<Purchaser>(Obj("Purchaser", null));
			Obj("FaderDemo", null).AddComponent<FaderDemo>();
			Obj("ShareTest", null).AddComponent<ShareTest>();

			World(gc);
			UI(gc);

			prefebs.circleGridItemCell = Asset(NewRoot("circleGridItemCell", typeof(Image), typeof(CircleUniqueBirdItem)));
			prefebs.rubiDropObject = Effect("rubiDrop", null);
			prefebs.successShotObject = Effect("successShot", null);
			gc.missTextObject = Effect("missText", "MISS");
			gc.perfectTextObject = Effect("perfectText", "PERFECT");

			foreach (GameObject go in EngineHost.SceneObjects.ToList())
				foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
					Fill(c);
		}

		/// <summary>
		/// World space (camera at the origin, 16 x 9 units): birds fly from x = -10 to x = 10 (or
		/// back) between the emit points; the scopes wait at x = ±4.5. Trigger strips across the
		/// flight: a bird entering from the left becomes a target of the left scope at the first
		/// strip, passes to the right scope at the right aim activator, is out of reach past the
		/// right deactivator and breaks the combo at the right failer if it escapes; mirrored for
		/// birds from the right. In rage mode the rage activators near each edge make targets.
		/// </summary>
		static void World(GameController gc)
		{
			gc.emitLeftPoints = Points("emitLeft", new[] { -10f, -10f, -10f, -10f }, new[] { -1f, 0.5f, 2f, 3.5f });
			gc.emitRightPoints = Points("emitRight", new[] { 10f, 10f, 10f, 10f }, new[] { -1f, 0.5f, 2f, 3.5f });
			gc.emitControlPoints = Points("emitControl", new[] { -2f, -0.7f, 0.7f, 2f }, new[] { 0f, 2f, 4f, 6f });

			GameObject zones = Obj("Zones", null);
			Zone(zones, Tags.LEFT_AIM_FAILER, -9.2f);
			Zone(zones, Tags.LEFT_RAGE_ACTIVATOR, -8.2f);
			Zone(zones, Tags.LEFT_AIM_DEACTIVATOR, -7f);
			Zone(zones, Tags.LEFT_AIM_ACTIVATOR, -0.8f);
			Zone(zones, Tags.RIGHT_AIM_ACTIVATOR, 0.8f);
			Zone(zones, Tags.RIGHT_AIM_DEACTIVATOR, 7f);
			Zone(zones, Tags.RIGHT_RAGE_ACTIVATOR, 8.2f);
			Zone(zones, Tags.RIGHT_AIM_FAILER, 9.2f);

			// Left first: AimController#0 is the left scope, #1 the right.
			GameObject leftAim = Aim("leftAim", -4.5f, true);
			GameObject rightAim = Aim("rightAim", 4.5f, false);

			GameObject heroObject = Obj("Hero", null, false);
			heroObject.transform.position = new Vector3(0, -3, 0);
			heroObject.AddComponent<Animator>();
			Hero hero = One<Hero>(heroObject);
			hero.leftAim = leftAim;
			hero.rightAim = rightAim;
			hero.leftGun = Obj("leftGun", heroObject);
			hero.leftGun.AddComponent<Animator>();
			hero.rightGun = Obj("rightGun", heroObject);
			hero.rightGun.AddComponent<Animator>();

			// The title figure; a tap on its collider plays an idle animation.
			GameObject figure = Obj("FigureHero", null);
			figure.transform.position = new Vector3(0, -2.5f, 0);
			figure.AddComponent<Animator>();
			One<FigureHero>(figure);
			figure.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);

			GameObject bgObject = Obj("Background", null);
			bgObject.AddComponent<Animator>();
			Background bg = One<Background>(bgObject);
			bg.leftAim = leftAim;
			bg.rightAim = rightAim;
			bg.rageStartObject = Obj("rageStartObject", bgObject, false);
			Animated(bg.rageStartObject, Clips.RageStart).AddComponent<Deactivator>();
			bg.backgroundBird = Obj("backgroundBird", bgObject);
			bg.backgroundBird.AddComponent<Animator>();
			bg.backgroundBird.AddComponent<BackgroundBird>();
			bg.frontCharacter = Obj("frontCharacter", bgObject);
			bg.frontCharacter.AddComponent<Animator>();

			Obj("BirdEmitterLeftToRight", null).AddComponent<BirdEmitter>().moveLeftToRight = true;
			Obj("BirdEmitterRightToLeft", null).AddComponent<BirdEmitter>().delay = 1f;
		}

		static void UI(GameController gc)
		{
			GameObject canvas = Obj("Canvas", null);
			UIController ui = One<UIController>(Obj("UIController", null));
			ui.mainCanvas = canvas;
			ui.mainGround = Obj("mainGround", null);
			ui.mainGround.AddComponent<Animator>();
			ui.titlePanel = Obj("titlePanel", canvas, false);
			ui.optionPanel = Obj("optionPanel", canvas, false);

			// The main screen: main panel, shop and top bar are what UIController.ShowMainPanel shows.
			ui.mainPanel = Panel<MainPanel>(canvas, true);
			GameObject main = ui.mainPanel.gameObject;
			ui.mainPanel.chargeDeathModeTicket = Panel<ChargeDeathModePanel>(main, false).gameObject;
			ui.recordTooltip = Panel<RecordTooltip>(main, true);
			// The records show on the normal panel; a rank change swaps in the rank panel.
			RecordTooltip tooltip = ui.recordTooltip;
			tooltip.normalPanel = Obj("normalPanel", tooltip.gameObject);
			tooltip.rankingText = Obj("rankingText", tooltip.normalPanel).AddComponent<Text>();
			tooltip.recordText = Obj("recordText", tooltip.normalPanel).AddComponent<Text>();
			tooltip.comboText = Obj("comboText", tooltip.normalPanel).AddComponent<Text>();
			tooltip.rankPanel = Obj("rankPanel", tooltip.gameObject, false);
			tooltip.rankupStatusText = Obj("rankupStatusText", tooltip.rankPanel).AddComponent<Text>();
			tooltip.rankDiffText = Obj("rankDiffText", tooltip.rankPanel).AddComponent<Text>();
			ui.playGameIconPanel = Panel<PlayGameIconPanel>(main, true);

			ui.shopPanel = Panel<ItemShopPanel>(canvas, true);
			ItemShopPanel shop = ui.shopPanel;
			GameObject normal = Panel<NormalItemPanel>(shop.gameObject, false).gameObject;
			shop.normalPanel = normal;
			NormalItemPanel items = normal.GetComponent<NormalItemPanel>();
			items.reloadSpeedCell = Cell(normal, "reloadSpeedCell", UPGRADETYPE.GAME_TIME);
			items.scopeSizeCell = Cell(normal, "scopeSizeCell", UPGRADETYPE.SCOPE_SIZE);
			items.reloadCapacityCell = Cell(normal, "reloadCapacityCell", UPGRADETYPE.RELOAD_CAPACITY);
			CostumePanel costume = Panel<CostumePanel>(shop.gameObject, false);
			shop.costumPanel = costume.gameObject;
			costume.costumeCircleButton = Asset(NewRoot("costumeCircleButton", typeof(Image), typeof(CostumeCircleButton)));
			ui.collectionPanel = Panel<CollectionPanel>(shop.gameObject, false);
			shop.collectionPanel = ui.collectionPanel.gameObject;
			AccessaryPanel balloons = Panel<AccessaryPanel>(shop.gameObject, false);
			shop.accessaryPanel = balloons.gameObject;
			balloons.circleButtonPrefab = Asset(NewRoot("accessaryCircleButton", typeof(Image), typeof(AccessaryCircleButton)));
			GunPanel gun = Panel<GunPanel>(shop.gameObject, false);
			shop.gunPanel = gun.gameObject;
			gun.accessaryCircleButton = Asset(NewRoot("accessaryCircleButton", typeof(Image), typeof(AccessaryCircleButton)));
			GameObject gamble = Obj("GamblePanel", shop.gameObject, false);
			gamble.AddComponent<Animator>();
			GamblePanel gamblePanel = One<GamblePanel>(gamble);
			ui.gameblePanel = shop.gameblePanel = gamble;
			GameObject luckyBox = Obj("LuckyBoxPanel", gamble, false);
			luckyBox.AddComponent<Animator>();
			gamblePanel.luckyBoxPanel = One<LuckyBoxPanel>(luckyBox);

			ui.topOptionPanel = Panel<TopOptionPanel>(canvas, true);

			InGameUI(ui, gc);

			ui.uniqueBirdPanel = Panel<GasconadePanel>(canvas, false);
			// The new-unique-bird popup pauses the game; back closes it and resumes.
			ui.uniqueBirdPanel.avaliableBack = true;
			ui.gameoverPanel = One<GameoverPanel>(Animated(Obj("GameoverPanel", canvas, false), Clips.GameoverTally));
			GameObject deathGameover = Obj("GameoverDeathModePanel", canvas, false);
			deathGameover.AddComponent<Animator>();
			ui.gameoverDatahModePanel = One<GameoverDeathModePanel>(deathGameover);
			// The figure both game-over panels render.
			GameObject gameoverFigure = Obj("gameoverFigure", canvas, false);
			gameoverFigure.AddComponent<Animator>();
			ui.gameoverPanel.figureCharacter = ui.gameoverDatahModePanel.figureCharacter = gameoverFigure.AddComponent<FigureHero>();
			ui.gameoverPanel.renderTextureCamera = ui.gameoverDatahModePanel.renderTextureCamera = Obj("gameoverCamera", canvas, false);

			ui.quitgamePanel = Window<QuitPanel>(canvas).gameObject;
			ui.settingPanel = Window<SettingPanel>(canvas);
			ui.selectGamemodePanel = Panel<SelectGameModePanel>(canvas, false);
			ui.selectGamemodePanel.gameObject.AddComponent<CanvasGroup>();
			ui.pausePanel = Panel<PausePanel>(canvas, false).gameObject;
			ui.activityIndicatorController = Panel<ActivityIndicatorController>(canvas, false);
			ui.coinShopPanel = Panel<CoinShopPanel>(canvas, false);
			shop.coinShop = ui.coinShopPanel.gameObject;
			ui.coinShopPanel.iapItemCellPrefebs = Asset(NewRoot("iapItemCell", typeof(IapItemCell)));
			ui.instantItemPanel = Panel<BuyInstantItemPanel>(canvas, false);
			ui.tutorialPanel = Panel<TutorialPanel>(canvas, false);
			ui.attendancePanel = Panel<AttendancePanel>(canvas, false);
			int[] rewards = Singleton<AttendanceController>.Instance.rewards;
			for (int i = 0; i < rewards.Length; i++)
			{
				AttendanceCell day = Obj("day" + (i + 1), ui.attendancePanel.gameObject).AddComponent<AttendanceCell>();
				day.day = i + 1;
				day.rewardCoin = rewards[i];
				// Every fourth day also gives a death-mode ticket.
				day.rewardTicket = (i + 1) % 4 == 0 ? 1 : 0;
			}
			Panel<CouponPanel>(canvas, false);
			GameObject languages = Panel<LanguagePanel>(canvas, false).gameObject;
			foreach (string code in new[] { "en", "ko" })
				Obj("language_" + code, languages).AddComponent<LanguageCell>().languageCode = code;
			Panel<SocialSharePanel>(canvas, false);
			Panel<ShareScreenShotPanel>(canvas, false);

			gc.countdownObject = Animated(Obj("countdown", canvas, false), Clips.Countdown);
			gc.countdownObject.AddComponent<AnimationEventController>();
			gc.timeOverObject = Animated(Obj("timeOver", canvas, false), Clips.TimeOver);
			gc.timeOverObject.AddComponent<AnimationEventController>();
		}

		static void InGameUI(UIController ui, GameController gc)
		{
			InGamePanel ingame = Panel<InGamePanel>(ui.mainCanvas, false);
			ui.ingamePanel = ingame;
			GameObject panel = ingame.gameObject;
			ingame.rageGauge = Obj("rageGauge", panel);
			ingame.rageGauge.AddComponent<Animator>();
			((Background)once[typeof(Background)]).rageGauge = ingame.rageGauge;
			ui.rageGaugeController = Gauge(Obj("rageGaugeBar", ingame.rageGauge));
			ui.reloadGaugeController = Gauge(Obj("reloadGauge", panel));
			ingame.deathModeTutorial = Panel<DeathModeTutorialPanel>(panel, false).gameObject;
			ingame.goodText = Obj("goodText", panel).AddComponent<Text>();
			ingame.goodText.gameObject.AddComponent<Animator>();
			ingame.normalModeUI = Obj("normalModeUI", panel);
			ingame.normalModeRubiText = Obj("normalModeRubiText", ingame.normalModeUI).AddComponent<Text>();
			ingame.deathModeUI = Obj("deathModeUI", panel);
			ingame.deathModeRubiText = Obj("deathModeRubiText", ingame.deathModeUI).AddComponent<Text>();
			ingame.deathModeTargetText = Obj("deathModeTargetText", ingame.deathModeUI).AddComponent<Text>();
			ingame.bomePrefebs = Effect("bomb", null);

			TutorialScene tutorial = gc.GetComponent<TutorialScene>();
			tutorial.gameTutorialPanel = Obj("gameTutorialPanel", panel, false);
			tutorial.leftHandImage = Obj("leftHandImage", tutorial.gameTutorialPanel, false);
			tutorial.rightHandImage = Obj("rightHandImage", tutorial.gameTutorialPanel, false);
			tutorial.rageInfoImage = Obj("rageInfoImage", tutorial.gameTutorialPanel, false);
		}

		// ---- filling serialized fields ----

		/// <summary>
		/// Fills the public fields of a game component that are still empty: a game component held
		/// once (or on the same object) is linked; an Animator is the object's own; a GameObject,
		/// widget or other component becomes a child named after the field; arrays get their entries.
		/// </summary>
		static void Fill(Component c)
		{
			if (c.GetType().Assembly != typeof(UIController).Assembly)
				return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = f.FieldType;
				object value = f.GetValue(c);
				if (type.IsArray)
				{
					if (value == null || ((Array)value).Length == 0)
						f.SetValue(c, MakeArray(c.gameObject, f.Name, type.GetElementType()));
				}
				else if (value == null && type == typeof(GameObject))
					f.SetValue(c, Obj(f.Name, c.gameObject, !hidden.Contains(f.Name)));
				else if (value == null && typeof(Component).IsAssignableFrom(type))
					f.SetValue(c, Part(c, f.Name, type));
			}
		}

		static Component Part(Component owner, string name, Type type)
		{
			Component found;
			bool game = type.Assembly == typeof(UIController).Assembly;
			if ((game || type == typeof(Animator)) && (found = owner.GetComponent(type)) != null)
				return found;
			if (once.TryGetValue(type, out found))
				return found;
			if (type == typeof(Animator))
				return owner.gameObject.AddComponent<Animator>();
			Component made = Widget(Obj(name, owner.gameObject, !hidden.Contains(name)), type);
			Fill(made);
			return made;
		}

		static Array MakeArray(GameObject owner, string name, Type element)
		{
			int size;
			if (!arraySizes.TryGetValue(name, out size))
				size = 4;
			Array array = Array.CreateInstance(element, size);
			for (int i = 0; i < size; i++)
			{
				if (element == typeof(GameObject))
					array.SetValue(Obj(name + i, owner), i);
				else if (typeof(Component).IsAssignableFrom(element))
					array.SetValue(Widget(Obj(name + i, owner), element), i);
			}
			return array;
		}

		// A button gets the Image that is its target graphic.
		static Component Widget(GameObject go, Type type)
		{
			Component c = go.AddComponent(type);
			if (c is Button)
				go.AddComponent<Image>();
			return c;
		}

		// ---- building blocks ----

		static GameObject Obj(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			if (!active)
				go.SetActive(false);
			return go;
		}

		static T One<T>(GameObject go) where T : Component
		{
			T c = go.AddComponent<T>();
			once[typeof(T)] = c;
			return c;
		}

		static T Panel<T>(GameObject parent, bool active) where T : Component
		{
			return One<T>(Obj(typeof(T).Name, parent, active));
		}

		// A window that closes with the window animation (MarathonPanel brings Animator and CanvasGroup).
		static T Window<T>(GameObject parent) where T : Component
		{
			GameObject go = Obj(typeof(T).Name, parent, false);
			go.AddComponent<MarathonPanel>();
			return One<T>(go);
		}

		// An object whose Animator plays the clip when the object is activated.
		static GameObject Animated(GameObject go, string clip)
		{
			go.AddComponent<Animator>().defaultState = clip;
			return go;
		}

		static GaugeController Gauge(GameObject go)
		{
			GaugeController gauge = go.AddComponent<GaugeController>();
			gauge.initialScale = 1f;
			return gauge;
		}

		static GameObject[] Points(string name, float[] xs, float[] ys)
		{
			GameObject group = Obj(name, null);
			GameObject[] points = new GameObject[xs.Length];
			for (int i = 0; i < xs.Length; i++)
			{
				points[i] = Obj(name + i, group);
				points[i].transform.position = new Vector3(xs[i], ys[i], 0);
			}
			return points;
		}

		static void Zone(GameObject group, string tag, float x)
		{
			GameObject zone = Obj(tag, group);
			zone.tag = tag;
			zone.transform.position = new Vector3(x, 0, 0);
			BoxCollider2D box = zone.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1, 30);
		}

		// Scopes start hidden; a round (or the tutorial) shows them.
		static GameObject Aim(string name, float x, bool left)
		{
			GameObject aim = Obj(name, null, false);
			aim.transform.position = new Vector3(x, 1, 0);
			aim.AddComponent<Animator>();
			aim.AddComponent<AimController>().bLeft = left;
			return aim;
		}

		// One cell per upgrade type; its progress view has a mark per level above 0.
		static NormalItemCell Cell(GameObject parent, string name, UPGRADETYPE type)
		{
			NormalItemCell cell = Obj(name, parent).AddComponent<NormalItemCell>();
			cell.itemType = type;
			cell.progressView = Obj("progressView", cell.gameObject);
			for (int lv = 1; Singleton<UpgradeItemInfoParser>.Instance.GetUpgradeItem(type, lv) != null; lv++)
				Obj("lv" + lv, cell.progressView).AddComponent<Image>();
			return cell;
		}

		// ---- prefabs (assets: out of the scene until instantiated) ----

		/// <summary>
		/// Registers the prefabs the code loads by resource path: "AlertView", "Gav3" and a bird per
		/// bird file name (a root, turned by Bird.MoveLeft, with a child holding the bird).
		/// </summary>
		public static void RegisterPrefabs()
		{
			EngineHost.RegisterPrefab("AlertView", Asset(NewRoot("AlertView", typeof(AlertView))));
			GameObject gav3 = NewRoot("Gav3", typeof(GoogleAnalyticsV3));
			gav3.GetComponent<GoogleAnalyticsV3>().bundleVersion = "1.0";
			EngineHost.RegisterPrefab("Gav3", Asset(gav3));

			UniqueBirdInfoParser birds = Singleton<UniqueBirdInfoParser>.Instance;
			List<UniqueBird> all = new List<UniqueBird>(birds.infos);
			all.AddRange(birds.itemBirdInfos);
			for (int i = 0; birds.GetEventBird(i) != null; i++)
				all.Add(birds.GetEventBird(i));
			foreach (UniqueBird bird in all)
				EngineHost.RegisterPrefab("bird/" + bird.fileName, BirdPrefab(bird.fileName));
		}

		static GameObject BirdPrefab(string fileName)
		{
			GameObject root = NewRoot(fileName);
			GameObject body = Obj("bird", root);
			body.AddComponent<CircleCollider2D>().radius = 0.5f;
			body.AddComponent<Animator>();
			ParticleSystem dust = body.AddComponent<ParticleSystem>();
			body.AddComponent<ParticleSystemRenderer>();
			body.AddComponent<AnimationEndDestroyer>();
			body.AddComponent<Bird>().runDustParticle = dust;
			return Asset(root);
		}

		// Hit, text, bomb and drop effects: they play and remove themselves.
		static GameObject Effect(string name, string text)
		{
			GameObject root = Animated(NewRoot(name), Clips.Effect);
			root.AddComponent<AnimationEndDestroyer>();
			if (text != null)
				root.AddComponent<Text>().text = text;
			return Asset(root);
		}

		// Built inactive, so its components get no messages until instantiated.
		static GameObject NewRoot(string name, params Type[] components)
		{
			GameObject root = Obj(name, null, false);
			foreach (Type t in components)
				root.AddComponent(t);
			return root;
		}

		static GameObject Asset(GameObject root)
		{
			foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
				Fill(c);
			EngineHost.MakeAsset(root);
			root.SetActive(true);
			return root;
		}
	}
}

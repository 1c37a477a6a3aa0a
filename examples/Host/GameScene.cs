/*
 * The engine's part of the example: builds what the game's scene file holds. Art and sound are
 * blank placeholders: one model per character path with the four limbs GameData looks for, blank
 * clips and materials. Each button calls the handler the scene wires to it, and each panel's Texts
 * are found by the path of their object, as "Canvas/MainMenu/Coins".
 */
using System;
using System.Linq;
using System.Reflection;
using DiscoDave;
using FENBENOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds the whole scene in code, from camera and canvas panels to the board, character models
	/// and themed environment, then wires each object into the fields of Main.
	/// </summary>
	public static class GameScene
	{
		/// <summary>
		/// Read only once, at the end of Build, into Main's "_buildConfigType". Program sets it
		/// from "--config" before it builds anything.
		/// </summary>
		public static BuildConfigType Config = BuildConfigType.Release;

		/// <summary>
		/// Order matters. Every panel, the board, the holder and the environment must exist before
		/// the final Set on Main. The Tutorial objects must also be created, still active, before
		/// Screen&lt;T&gt; looks them up by path.
		/// </summary>
		public static void Build()
		{
			// DiscoAudio requires an AudioSource on the same object, so both go on the camera.
			var camera = Go("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(DiscoAudio), typeof(ToneChanger));
			camera.tag = "MainCamera";
			// Kept so the Floor further down can be handed the same ToneChanger.
			var toneChanger = camera.GetComponent<ToneChanger>();
			Set(camera.GetComponent<DiscoAudio>(), "_menuMusic", Clip("Menu"), "_buttonSound", Clip("Button"), "_winPrizeSound", Clip("WinPrize"));

			var main = Go("Main", null, typeof(MainThreadDispatcher), typeof(AppLovinListener), typeof(Main)).GetComponent<Main>();
			var canvas = Go("Canvas", null).transform;

			// Each moving part gets a hidden and a shown Transform as siblings under the logo.
			var logo = Go("Logo", canvas, typeof(LogoAnimation)).GetComponent<LogoAnimation>();
			Set(logo, "_curve", AnimationCurve.Linear(0, 0, 1, 1), "_speed", 2f,
				"_logo", Go("Letters", logo.transform).transform, "_logoHidden", Go("LettersHidden", logo.transform).transform, "_logoShown", Go("LettersShown", logo.transform).transform,
				"_ball", Go("Ball", logo.transform).transform, "_ballHidden", Go("BallHidden", logo.transform).transform, "_ballShown", Go("BallShown", logo.transform).transform);

			var menu = Panel<MainMenuScreen>("MainMenu", canvas);
			// Set checks field types at run time. Tap returns a Button, so fields typed as
			// GameObject are given its ".gameObject" instead.
			Set(menu, "_coinsText", Label("Coins", menu), "_highscoreText", Label("Best", menu), "_giftText", Label("GiftTime", menu),
				"_lotteryButton", Tap("Lottery", menu, menu.LotteryButtonHandler).gameObject, "_videoButton", Tap("Video", menu, menu.VideoButtonHandler).gameObject,
				"_logoAnimation", logo, "_moreGamesBanners", new[] { Banner("Banner1", menu), Banner("Banner2", menu) });
			// These buttons only need their handler wired; no screen field refers to them.
			Tap("Play", menu, menu.PlayButtonHandler);
			Tap("Characters", menu, menu.CharactersButtonHandler);
			Tap("Shop", menu, menu.ShopButtonHandler);
			Tap("Gift", menu, menu.GiftButtonHandler);
			Tap("Language", menu, menu.LanguageButtonHandler);
			Tap("Leaderboard", menu, menu.LeaderboardButtonHandler);
			Tap("Logo", menu, menu.LogoButtonHandler);

			var gameplay = Panel<GameplayScreen>("Gameplay", canvas);
			// Passing a localization id makes Label add a TextLocalizerTag carrying that id.
			Set(gameplay, "_scoreText", Label("Score", gameplay), "_comboText", Label("Combo", gameplay), "_comboHint", Label("ComboHint", gameplay, "TUTORIAL_COMBOS").gameObject,
				"_pauseButton", Tap("Pause", gameplay, gameplay.PauseButtonHandler).gameObject);

			var pause = Panel<PauseScreen>("Pause", canvas);
			// The title is never stored on the screen; it exists only for its localized text.
			Label("Title", pause, "PAUSED");
			Set(pause, "_countdownText", Label("Countdown", pause));
			Tap("Resume", pause, pause.ResumeButtonHandler);
			Tap("Menu", pause, pause.MenuButtonHandler);

			var hack = Panel<HackScreen>("Hack", canvas);
			Set(hack, "_messageText", Label("Message", hack));
			Tap("Back", hack, hack.BackButtonHandler);

			var gameOver = Panel<GameOverScreen>("GameOver", canvas);
			Label("Title", gameOver, "GAME_OVER");
			Set(gameOver, "_scoreText", Label("Score", gameOver), "_highscoreText", Label("Best", gameOver), "_coinsText", Label("Coins", gameOver),
				"_rateUsButton", Tap("RateUs", gameOver, gameOver.RateUsButtonHandler).gameObject, "_cheatsButton", Tap("Cheats", gameOver, gameOver.CheatsButtonHandler).gameObject);
			Tap("Replay", gameOver, gameOver.ReplayButtonHandler);
			Tap("Menu", gameOver, gameOver.MenuButtonHandler);
			Tap("Leaderboard", gameOver, gameOver.LeaderboardButtonHandler);

			var revive = Panel<ReviveScreen>("Revive", canvas);
			Tap("Watch", revive, revive.WatchVideoButtonHandler);
			Tap("Cancel", revive, revive.CancelButtonHandler);

			var characters = Panel<CharacterIAPScreen>("Characters", canvas);
			// The ScrollRect is sized to the current screen and given its content rect before
			// SnappingScroll is added.
			var scroll = Go("Scroll", characters.transform, typeof(RectTransform), typeof(ScrollRect));
			((RectTransform)scroll.transform).sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			scroll.GetComponent<ScrollRect>().content = (RectTransform)Go("Content", scroll.transform, typeof(RectTransform)).transform;
			scroll.AddComponent<SnappingScroll>();
			// The button is built first so that its "Label" Text can sit under it, at
			// "Canvas/Characters/Button/Label".
			var buyButton = Tap("Button", characters, characters.ButtonHandler);
			Set(characters, "_snappingScrollPanel", scroll, "_snappingScroll", scroll.GetComponent<SnappingScroll>(),
				"_characterItemComponentPrefab", Engine.Prefab(new GameObject("CharacterItem", typeof(UICharacterWrapper))).GetComponent<UICharacterWrapper>(),
				"_characterNameText", Label("Name", characters), "_button", buyButton, "_buttonText", Label("Label", buyButton),
				"_lockedText", Label("Locked", characters, "LOCKED").gameObject, "_collectionInfoText", Label("Collection", characters),
				"_characterDescriptionText", Label("Description", characters), "_canvas3DCamera", Go("Camera3D", characters.transform));
			Tap("Back", characters, characters.BackButtonHandler);

			var lottery = Panel<CharacterUnlockScreen>("Lottery", canvas);
			var musicBox = Go("MusicBox", lottery.transform, typeof(Animation)).GetComponent<Animation>();
			// A clip named "Take 001", two seconds long, is registered under that same name.
			musicBox.AddClip(new AnimationClip { name = "Take 001", length = 2f }, "Take 001");
			var coinView = Go("CoinView", lottery.transform);
			// "Coins" is parented to CoinView rather than to the panel, giving the path
			// "Canvas/Lottery/CoinView/Coins".
			Set(lottery, "_playButton", Tap("Play", lottery, lottery.PlayButtonHandler).gameObject, "_unlockButton", Tap("Unlock", lottery, lottery.PickButtonHandler).gameObject,
				"_backButton", Tap("Back", lottery, lottery.BackButtonHandler).gameObject, "_coinView", coinView, "_coinsText", Label("Coins", coinView.transform),
				"_buttonCoinsText", Label("Price", lottery), "_loterryContent", Go("Content", lottery.transform).transform,
				"_newMessageText", Label("New", lottery), "_characterNameText", Label("Name", lottery),
				"_musicBoxAnimation", musicBox, "_musicBoxCharacterParent", Go("Character", musicBox.transform).transform, "_canvas3DCamera", Go("Camera3D", lottery.transform));

			var shop = Panel<ShopScreen>("Shop", canvas);
			var adRemoval = Tap("AdRemoval", shop, shop.AdRemovalButtonHandler);
			var multiplier = Tap("CoinMultiplier", shop, shop.CoinMultiplierButtonHandler);
			// Both price Texts are named "Price", but each sits under its own button, so their
			// paths stay distinct.
			Set(shop, "_adRemovalButton", adRemoval, "_adRemovalPriceText", Label("Price", adRemoval),
				"_coinMultiplierButton", multiplier, "_coinMultiplierPriceText", Label("Price", multiplier));
			Tap("Back", shop, shop.BackButtonHandler);

			var gift = Panel<GiftScreen>("Gift", canvas);
			Set(gift, "_giftText", Label("Gift", gift), "_claimButton", Tap("Claim", gift, gift.ClaimButtonHandler).gameObject);
			Tap("Back", gift, gift.BackButtonHandler);

			var cheats = Panel<CheatsScreen>("Cheats", canvas);
			Tap("Back", cheats, cheats.BackButtonHandler);
			Tap("ResetData", cheats, cheats.ResetData);
			Tap("AddCoins", cheats, cheats.AddCoins);
			Tap("UnlockCharacters", cheats, cheats.UnlockCharacters);
			Tap("FPS", cheats, cheats.ActivateFPSCounter);

			var video = Panel<RewardedVideoScreen>("Video", canvas);
			Set(video, "_coinsText", Label("Coins", video), "_watchButton", Tap("Watch", video, video.WatchButtonHandler).gameObject);
			Tap("Back", video, video.BackButtonHandler);

			var language = Panel<LocalizationScreen>("Language", canvas);
			// UnityAction takes no arguments, so a lambda fixes the language code for each button.
			Tap("English", language, () => language.SelectLanguage("en-US"));
			Tap("Spanish", language, () => language.SelectLanguage("es-ES"));
			Tap("Back", language, language.BackButtonHandler);

			var fps = Go("FPS", canvas, typeof(FPSCounter));
			Set(fps.GetComponent<FPSCounter>(), "_text", Label("Text", fps.transform));
			// Starts hidden. FPSCounter.ToggleCounter flips activeSelf, so the first toggle shows
			// it.
			fps.SetActive(false);

			var board = Engine.Prefab(new GameObject("Board", typeof(Board)));
			// SIZE is 3, so there are 9 tiles. Board.Tile reads index z * SIZE + x, which matches
			// x = i % SIZE and z = i / SIZE here. For example, i = 5 gives local position (1, 0,
			// 0), and the grid runs from -1 to 1 on both axes around the board.
			var tiles = new Renderer[Board.SIZE * Board.SIZE];
			for (var i = 0; i < tiles.Length; i++)
			{
				tiles[i] = Go("Tile" + i, board.transform, typeof(Renderer)).GetComponent<Renderer>();
				// Each tile gets its own Material, because Board.NextTarget repaints every tile
				// through its renderer's material.
				tiles[i].sharedMaterial = new Material("Tile");
				tiles[i].transform.localPosition = new Vector3(i % Board.SIZE - 1, 0, i / Board.SIZE - 1);
			}
			// Board.NextTarget picks each tile's colour at random from these four.
			Set(board.GetComponent<Board>(), "_tiles", tiles, "_palette", new[] { Color.red, Color.green, Color.blue, Color.yellow });

			var holder = Engine.Prefab(new GameObject("Dave", typeof(Character)));
			// Character.Init finds this BlobShadowBehaviour through GetComponentInChildren and
			// hands it "_shadowPrefab".
			Go("Shadow", holder.transform, typeof(BlobShadowBehaviour));
			Set(holder.GetComponent<Character>(), "_shadowPrefab", Engine.Prefab(new GameObject("BlobShadow", typeof(Renderer))));
			// Each character's model prefab is registered under its PrefabPath. The root and each
			// limb carry a Renderer, so Character.ChangeColor tints the whole model.
			foreach (var character in GameCharacters.All)
			{
				var model = Engine.Prefab(new GameObject(character.Id, typeof(Renderer)));
				foreach (var limb in new[] { "LeftArm", "RightArm", "LeftLeg", "RightLeg" })
				{
					Go(limb, model.transform, typeof(Renderer));
				}
				Resources.Register(character.PrefabPath, model);
			}

			var sceneParent = Go("Scene", null);
			var environment = Go("Environment", sceneParent.transform, typeof(DiscoEnvironment)).GetComponent<DiscoEnvironment>();
			// Unlike Panel<T>, Component<T> adds the component after the object has already been
			// deactivated.
			var floor = Component<Floor>("Floor", environment.transform, typeof(Renderer));
			floor.GetComponent<Renderer>().sharedMaterial = new Material("Floor");
			Set(floor, "_toneChanger", toneChanger);
			var crowd = Component<Crowd>("Crowd", environment.transform);
			var dancer = Go("Dancer", crowd.transform, typeof(Renderer), typeof(Animation));
			dancer.GetComponent<Renderer>().sharedMaterial = new Material("Dancer");
			dancer.GetComponent<Animation>().AddClip(new AnimationClip { name = "Hop", length = 1f }, "Hop");
			dancer.AddComponent<CrowdAnimation>();
			// Floor and Crowd are shared by all three themes. Each theme gets its own
			// SpectrumProcessor, for example "CrimeSpectrum" with a Membrane child, and a music
			// clip named after the theme. ToArray runs the lambda once per theme now and produces
			// the array that "_configs" holds.
			var configs = new[] { GameTheme.Crime, GameTheme.Xmas, GameTheme.Spooky }.Select(theme =>
			{
				var spectrum = Component<SpectrumProcessor>(theme + "Spectrum", environment.transform);
				Go("Membrane", spectrum.transform, typeof(Membrane));
				return new DiscoEnvironment.EnvironmentConfig { Theme = theme, MusicLoop = Clip(theme.ToString()), Components = new IEnvironmentComponent[] { floor, crowd, spectrum } };
			}).ToArray();
			Set(environment, "_configs", configs);

			// The index names the objects Tutorial0 for CONTROLS, Tutorial1 for COLORS and
			// Tutorial2 for COMBOS. These are the names Screen<T> looks up below.
			foreach (var tutorial in new[] { "CONTROLS", "COLORS", "COMBOS" }.Select((key, i) => new { key, i }))
			{
				Label("Text", Go("Tutorial" + tutorial.i, canvas).transform, "TUTORIAL_" + tutorial.key).gameObject.AddComponent<TypewriterEffect>();
			}
			// Screen<T> runs while the arguments are evaluated, before Set. Set matches field
			// names exactly, so each string must be spelled exactly as its field is.
			Set(main, "_mainMenuPanel", menu, "_gameplayPanel", gameplay, "_pausePanel", pause, "_hackPanel", hack, "_gameOverPanel", gameOver,
				"_revivePanel", revive, "_characterSelectionScreen", characters, "_loterryPanel", lottery, "_shopPanel", shop, "_giftPanel", gift,
				"_cheatsPanel", cheats, "_rewardedVideoPanel", video, "_localizationPanel", language,
				"_tutorialControlsPanel", Screen<TutorialControlsScreen>("Tutorial0"), "_turorialColorsPanel", Screen<TutorialColorsScreen>("Tutorial1"),
				"_tutorialCombosPanel", Screen<TutorialCombosScreen>("Tutorial2"), "_boardPrefab", board, "_characterPrefab", holder,
				"_sceneParent", sceneParent, "_discoAudio", camera.GetComponent<DiscoAudio>(), "_environment", environment,
				"_fpsCounter", fps.GetComponent<FPSCounter>(), "_buildConfigType", Config);
		}

		/// <summary>
		/// The requested components are added when the object is created. SetParent with
		/// worldPositionStays false keeps the local transform values. A null parent leaves the
		/// object at the root, as Canvas is, so "Canvas/..." paths resolve from there.
		/// </summary>
		static GameObject Go(string name, Transform parent, params Type[] types)
		{
			var go = new GameObject(name, types);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			return go;
		}

		/// <summary>A panel starts hidden; the screen stack shows it.</summary>
		static T Panel<T>(string name, Transform canvas) where T : Component
		{
			var panel = Go(name, canvas, typeof(T));
			panel.SetActive(false);
			return panel.GetComponent<T>();
		}

		/// <summary>
		/// GameObject.Find matches a hierarchy path but returns only active objects. It therefore
		/// works for the Tutorial objects, which are still active here, and not for panels made by
		/// Panel&lt;T&gt;. The object is deactivated before its screen component is added.
		/// </summary>
		static T Screen<T>(string name) where T : EmptyScreen
		{
			var panel = GameObject.Find("Canvas/" + name);
			panel.SetActive(false);
			return panel.AddComponent<T>();
		}

		/// <summary>An environment component starts off; its theme turns it on.</summary>
		static T Component<T>(string name, Transform parent, params Type[] types) where T : Component
		{
			var go = Go(name, parent, types);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// With a null id the Text gets no localizer tag, and its contents are left to whatever the
		/// screen writes into it.
		/// </summary>
		static Text Label(string name, Component parent, string localizedId = null)
		{
			var text = Go(name, parent.transform, typeof(Text)).GetComponent<Text>();
			if (localizedId != null)
			{
				text.gameObject.AddComponent<TextLocalizerTag>().Id = localizedId;
			}
			return text;
		}

		static Button Tap(string name, Component parent, UnityAction handler)
		{
			// Program's "tap PATH" command finds this Button by its path and invokes onClick,
			// which reaches this listener.
			var button = Go(name, parent.transform, typeof(Button)).GetComponent<Button>();
			button.onClick.AddListener(handler);
			return button;
		}

		static StackableBanner Banner(string name, Component parent)
		{
			var banner = Go(name, parent.transform, typeof(StackableBanner)).GetComponent<StackableBanner>();
			var icon = Go("Icon", banner.transform, typeof(Image));
			Set(banner, "_text", Label("Title", banner), "_image", icon.GetComponent<Image>(), "_imageText", Label("IconText", banner),
				"_button", Go("Button", banner.transform, typeof(Button)).GetComponent<Button>());
			return banner;
		}

		static AudioClip Clip(string name)
		{
			// A blank clip of 4096 mono samples at 44100 Hz that is not streamed, so about 0.09
			// seconds long.
			return AudioClip.Create(name, 4096, 1, 44100, false);
		}

		/// <summary>Fills serialized fields by name, as the scene file does.</summary>
		public static void Set(object target, params object[] fieldsAndValues)
		{
			// Arguments come in name and value pairs: a field name at each even index, its value
			// right after.
			for (var i = 0; i < fieldsAndValues.Length; i += 2)
			{
				FieldInfo field = null;
				// GetField on a derived type does not return private fields declared on a base
				// class, so the search climbs BaseType until the name is found. A name declared
				// nowhere in the chain ends in an exception once BaseType runs out.
				for (var type = target.GetType(); field == null; type = type.BaseType)
				{
					field = type.GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				// FieldInfo.SetValue throws if the value's type cannot be assigned to the field.
				field.SetValue(target, fieldsAndValues[i + 1]);
			}
		}
	}
}

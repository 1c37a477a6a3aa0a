/*
 * Acts as the Unity entry component that wires the game together at startup and then routes app
 * lifecycle events and the Escape key. Awake builds an Atlas IoC container and then creates and
 * registers one service after another, so later steps can resolve the ones registered before them;
 * the call order in Awake is therefore a dependency order. After setup it connects purchases to
 * the profile and the character unlocker, shows the main menu and starts the menu music. At
 * runtime, focus and pause callbacks save the profile and pause live gameplay, while Update maps
 * Escape onto screen-stack actions.
 */
using UnityEngine;
using FENBENOR.IAP;
using FENBENOR;
using System;
using Atlas;
using SmartLocalization;

namespace DiscoDave
{
    public class Main: MonoBehaviour
    {
        /// <summary>
        /// Static, so the ad facade is not tied to one component instance; it is assigned in
        /// InitAdProviders.
        /// </summary>
        private static IAds Ads;
        
        [SerializeField]
        private MainMenuScreen _mainMenuPanel;
        [SerializeField]
        private GameplayScreen _gameplayPanel;
        [SerializeField]
        private PauseScreen _pausePanel;
        [SerializeField]
        private HackScreen _hackPanel;
        [SerializeField]
        private GameOverScreen _gameOverPanel;
        [SerializeField]
        private ReviveScreen _revivePanel;
        [SerializeField]
        private CharacterIAPScreen _characterSelectionScreen;
        [SerializeField]
        private CharacterUnlockScreen _loterryPanel;
        [SerializeField]
        private ShopScreen _shopPanel;
        [SerializeField]
        private GiftScreen _giftPanel;
        [SerializeField]
        private CheatsScreen _cheatsPanel;
        [SerializeField]
        private RewardedVideoScreen _rewardedVideoPanel;
        [SerializeField]
        private LocalizationScreen _localizationPanel;
        [SerializeField]
        private TutorialControlsScreen _tutorialControlsPanel;
        [SerializeField]
        private TutorialColorsScreen _turorialColorsPanel;
        [SerializeField]
        private TutorialCombosScreen _tutorialCombosPanel;

        [SerializeField]
        private GameObject _boardPrefab;
        [SerializeField]
        private GameObject _characterPrefab;
        [SerializeField]
        private GameObject _sceneParent;
        [SerializeField]
        private DiscoAudio _discoAudio;
        [SerializeField]
        private DiscoEnvironment _environment;

        [SerializeField]
        private FPSCounter _fpsCounter;
        /// <summary>
        /// Set in the inspector. It selects the BuildConfig in InitGameConfig, and the Game's debug
        /// flag is on only when it is Testing.
        /// </summary>
        [SerializeField]
        private BuildConfigType _buildConfigType;

        [SerializeField]
        private TextLocalizerTag[] _allTextsToLocalize;

        #region Game Data

        private PlayerProfile _playerProfile;

        #endregion

        #region Flow

        private ScreenStack _screenStack;

        #endregion
        #region Analytics

        private NavigationAnalytics _navigationAnalytics;

        #endregion

        #region BuildConfig
        /// <summary>
        /// Build-specific identifiers read by InitLeaderboards, InitRateUs and InitAdProviders.
        /// </summary>
        private string leaderboardID = "LEADERBOARD_ID";
        private string rateUsURL = "market://details?id=com.example.discogame";
        private string adColonyAppId = "ADCOLONY_APP_ID";
        private string adColonyZoneId = "ADCOLONY_ZONE_ID";
        private string vungleAppId = "VUNGLE_APP_ID";
        private string vungleReportingApiId = "VUNGLE_REPORTING_API_ID";
        #endregion

        /// <summary>
        /// Filled by InitGameConfig and read by most later Init steps, so it must be set before
        /// InitAnalytics runs.
        /// </summary>
        private BuildConfig _buildConfig;

        private Game _game;
        /// <summary>
        /// Handed to the Shop in InitShop.
        /// </summary>
        private IPurchaseRestorer PurchaseRestorer = new AndroidPurchaseRestorer();

        private static FENBENOR.ILogger logger = new ConsoleLogger();

        /// <summary>
        /// Each Init registers a singleton that later steps resolve, so the order matters.
        /// InitAtlas must come first and InitGameConfig before anything that reads _buildConfig.
        /// InitCoroutines must precede InitGame and InitScreenStack, and InitShop and
        /// InitAdProviders must precede InitInterstitials. InitLeaderboards must come before
        /// InitAchievements, and InitPlayerProfile before the steps that use _playerProfile.
        /// InitScreenStack and InitGame must precede InitTutorial, and InitCharacterUnlocker must
        /// precede MonitorPurchases.
        /// </summary>
        void Awake()
        {
            // Keeps this object alive across scene loads, and with it the coroutine host and the
            // lifecycle callbacks.
            DontDestroyOnLoad(gameObject);
            
            InitAtlas();
            InitAppSettings();
            InitGameConfig();
            InitAnalytics();

            InitCoroutines();
            InitShop();
            InitAdProviders();
            InitLeaderboards();
            InitPlayerProfile();
            InitAchievements();

            InitGameData();
            InitAudio();
            InitLocalization();
            InitGame();
            InitEnvironment();

            InitScreenStack();
            InitTutorial();
            InitCharacterUnlocker();

            InitFreeGifter();
            InitRewardedVideos();
            InitRateUs();
            InitMoreGames();
            InitInterstitials();

            InitFPSCounter();

            InitScreens();
            InitCheatsStatus();

            MonitorPurchases();

            PlayMusic();
        }

        void InitMoreGames()
        {
            AtlasExtensions.RegisterSingleton<MoreGames>(MoreGames.BySeldeTra());
        }

        // Use this for initialization
        void Start()
        {
            // Call StartInit as soon as possible (1st frame even)
            OneSignal.StartInit("ONESIGNAL_APP_ID", "GOOGLE_PROJECT_NUMBER")
            // Optionally listen for notification events
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();
        }

        // Gets called when the player opens the notification.
        private static void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
        }

        /// <summary>
        /// Forces the language to en-US before localizing the scene's texts, then registers both
        /// the localizer adapter and the text localizer for later resolution.
        /// </summary>
        void InitLocalization()
        {
            LanguageManager smartLocalizer = LanguageManager.Instance;
            smartLocalizer.ChangeLanguage("en-US");

            var localizer = new SmrtLocalizer(smartLocalizer);
            
            var textLocalizer = TextLocalizer.SceneTextLocalizer();

            textLocalizer.Localize(localizer);

            AtlasExtensions.RegisterSingleton<ILocalizer>(localizer);
            AtlasExtensions.RegisterSingleton<TextLocalizer>(textLocalizer);
        }

        void InitRewardedVideos()
        {
            IAds ads = AtlasExtensions.Resolve<IAds>();
            // Needs the IAds registered by InitAdProviders and the profile, and receives
            // RewardedVideoCoins from the build config.
            RewardedVideos rewardedVideos = new RewardedVideos(ads, _playerProfile, _buildConfig.RewardedVideoCoins);
            AtlasExtensions.RegisterSingleton<RewardedVideos>(rewardedVideos);
        }

        void InitFPSCounter()
        {
            AtlasExtensions.RegisterSingleton<FPSCounter>(_fpsCounter);
        }

        void InitCheatsStatus()
        {
            // Cheat controls on the game-over screen follow the build config's EnableCheats flag.
            _gameOverPanel.ChangeCheatsVisibility(_buildConfig.EnableCheats);
        }

        /// <summary>
        /// Called from InitScreenStack and relies on IAnalytics already being registered by
        /// InitAnalytics. Suspend and OnApplicationQuit log sessions through the
        /// NavigationAnalytics created here.
        /// </summary>
        void MonitorScreenStack()
        {
            IAnalytics analytics = AtlasExtensions.Resolve<IAnalytics>();
            _navigationAnalytics = new NavigationAnalytics(_screenStack, analytics);
        }

        void InitGameConfig()
        {
            _buildConfig = BuildConfigChooser.Config(_buildConfigType);
        }
        void InitInterstitials()
        {
            IAds ads = AtlasExtensions.Resolve<IAds>();
            Shop shop = AtlasExtensions.Resolve<Shop>();
            // Interstitials take the shop and the profile alongside the ads, plus
            // InterstitialSkips from the build config.
            var interstitials = new InterstitialAds(ads, shop, _playerProfile, _buildConfig.InterstitialSkips);

            AtlasExtensions.RegisterSingleton<InterstitialAds>(interstitials);
        }

        void PlayMusic()
        {
            DiscoAudio discoAudio = AtlasExtensions.Resolve<DiscoAudio>();
            discoAudio.PlayMenuMusic();
        }

        void InitAppSettings()
        {
            // stay on after sleep
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Application.runInBackground = false;
        }

        /// <summary>
        /// Connects purchases to game state. It must run after InitShop, InitCharacterUnlocker and
        /// InitAnalytics, because it resolves all three.
        /// </summary>
        void MonitorPurchases()
        {
            var shop = AtlasExtensions.Resolve<Shop>();
            var unlocker = AtlasExtensions.Resolve<CharacterUnlocker>();
            // The as-cast yields null when analytics are disabled, because InitAnalytics then
            // registered EmptyAnalytics. logPurchase only touches it under the same
            // EnableAnalytics flag.
            var analytics = AtlasExtensions.Resolve<IAnalytics>() as UnityAnalytics;
            var achiever = AtlasExtensions.Resolve<IAchievements>();

            Action<string> logPurchase = (productId) =>
            {
                if(_buildConfig.EnableAnalytics)
                {
                    // The amount and currency code are taken from the shop's product entry for
                    // this id.
                    var shopProduct = shop.GetProduct(productId);
                    analytics.LogTransaction(productId, shopProduct.CurrencyAmount, shopProduct.CurrencyCode);
                }
            };

            // For each purchase: record it in the profile, unlock the matching character, then log
            // it.
            shop.OnProductPurchased += (productId) =>
            {
                _playerProfile.BoughtProduct(productId);
                unlocker.IAPUnlock(productId);
                logPurchase(productId);
            };
        }

        /// <summary>
        /// Logs the session and saves the profile before unused assets are released.
        /// </summary>
        void OnApplicationQuit()
        {
            _navigationAnalytics.LogSession();
            _playerProfile.Save();
            UpdateSocialLoginPreference();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Losing focus is treated as suspending, so a trip to the background can run Suspend
        /// through both this callback and OnApplicationPause.
        /// </summary>
        void OnApplicationFocus(bool focused)
        {
            HandleSuspension(!focused);
        }

        void OnApplicationPause(bool paused)
        {
            HandleSuspension(paused);
        }

        /// <summary>
        /// Social sign-in state is re-checked on every focus or pause change, in either direction;
        /// only suspension triggers Suspend.
        /// </summary>
        void HandleSuspension(bool suspending)
        {
            if (suspending)
                Suspend();
            
            UpdateSocialLoginPreference();
        }

        void UpdateSocialLoginPreference()
        {
            var socialLogin = AtlasExtensions.Resolve<ISocialLogin>();
            socialLogin.CheckSignedIn();
        }

        /// <summary>
        /// Persists state first. It then stops gameplay from carrying on while away: a resume in
        /// progress on the pause screen is cancelled, and live gameplay gets the pause screen
        /// pushed over it.
        /// </summary>
        void Suspend()
        {
            _navigationAnalytics.LogSession();
            _playerProfile.Save();

            // Pause the game, if needed
            ScreenData current = _screenStack.Top();
            // Both checks test the same top captured above, so at most one of them applies.
            if (current.Id.Equals(Screens.Pause))
            {
                PauseScreen pauseScreen = (PauseScreen)current.Screen;
                pauseScreen.CancelResuming();
            }
            if (current.Id.Equals(Screens.Gameplay))
            {
                _screenStack.Push(Screens.Pause);
            }
        }

        void InitRateUs()
        {
            // DiscoRateUs combines the basic prompt with the profile and RateUsMinScore from the
            // build config.
            var rateUs = new RateUs(rateUsURL);
            var discoRateUs = new DiscoRateUs(rateUs, _playerProfile, _buildConfig.RateUsMinScore);

            AtlasExtensions.RegisterSingleton<DiscoRateUs>(discoRateUs);
        }

        void InitAnalytics()
        {
            var deviceInfo = new AndroidNoPermissionDeviceInfo();

            // Only builds with analytics enabled get UnityAnalytics; the others get
            // EmptyAnalytics, so IAnalytics always resolves.
            IAnalytics analytics =
                _buildConfig.EnableAnalytics ?
                    (IAnalytics)new UnityAnalytics(deviceInfo.DeviceId()) :
                    new EmptyAnalytics();
            
            AtlasExtensions.RegisterSingleton<IAnalytics>(analytics);
        }

        void InitCharacterUnlocker()
        {
            var shop = AtlasExtensions.Resolve<Shop>();
            // The unlocker gets the shop registered by InitShop, the profile, the offer catalogue,
            // the full character list, the lottery-eligible subset and CharacterUnlockCoins.
            var characterUnlocker = new CharacterUnlocker(shop, _playerProfile, CharacterOffers.IAPs, GameCharacters.All, GameCharacters.LotteryEligible, _buildConfig.CharacterUnlockCoins);
            AtlasExtensions.RegisterSingleton<CharacterUnlocker>(characterUnlocker);
        }

        void InitFreeGifter()
        {
            var freeGifter = new FreeGifter(_playerProfile, _buildConfig.FreeGiftUnlockTime, _buildConfig.FreeGiftValues);
            AtlasExtensions.RegisterSingleton<FreeGifter>(freeGifter);
        }

        void InitScreens()
        {
            // Every screen is initialized before the first push, so each one is ready before it is
            // first shown.
            foreach (IScreen screenController in _screenStack.Screens())
            {
                screenController.Init();
            }

            // Scene is pushed first, so MainMenu ends up on top of it.
            _screenStack.Push(Screens.Scene);
            _screenStack.Push(Screens.MainMenu);
        }

        void InitGameData()
        {
            var gameData = new GameData(GameCharacters.All, _characterPrefab.GetComponent<Character>());

            AtlasExtensions.RegisterSingleton<GameData>(gameData);
        }

        void InitAtlas()
        {
            // One container serves as IoC container, dependency injector and service locator.
            // Every other Init step registers or resolves through it, so this step must run first.
            var container = new AtlasIoCContainer();

            AtlasExtensions.SetIocContainer(container);
            AtlasExtensions.SetDependencyInjector(container);
            AtlasExtensions.SetServiceLocator(container);
        }

        void InitAudio()
        {
            AtlasExtensions.RegisterSingleton<DiscoAudio>(_discoAudio);
        }

        void InitGame()
        {
            var board = Instantiate(_boardPrefab).GetComponent<Board>();
            var audio = AtlasExtensions.Resolve<DiscoAudio>();
            var coroutines = AtlasExtensions.Resolve<Coroutines>();
            // Debug mode is on only for the Testing build config.
            var debug = _buildConfigType == BuildConfigType.Testing;
            _game = new Game(board, coroutines, audio, debug);

            AtlasExtensions.RegisterSingleton<Game>(_game);
        }

        void InitEnvironment()
        {
            AtlasExtensions.RegisterSingleton<DiscoEnvironment>(_environment);
        }

        void InitPlayerProfile()
        {
            // Starts from DiscoDave's Id and the build config's InitialCoins.
            _playerProfile = new PlayerProfile(GameCharacters.DiscoDave.Id, _buildConfig.InitialCoins);
            
            // Clearing happens before the default unlocks below, so DiscoDave, Drak and Santa end
            // up unlocked even in builds that wipe the profile on start.
            if(_buildConfig.ClearPlayerProfileOnStart)
            {
                _playerProfile.Clear();
            }

            _playerProfile.UnlockCharacter(GameCharacters.DiscoDave.Id);
            _playerProfile.UnlockCharacter(GameCharacters.Drak.Id);
            _playerProfile.UnlockCharacter(GameCharacters.Santa.Id);

            AtlasExtensions.RegisterSingleton<PlayerProfile>(_playerProfile);
        }

        void InitTutorial()
        {
            // Players who have already played the tutorial get EmptyTutorial, so ITutorial always
            // resolves to something.
            if(!_playerProfile.PlayedTutorial)
            {
                var coroutines = AtlasExtensions.Resolve<Coroutines>();
                var tutorial = new DiscoTutorial(_game, _playerProfile, _screenStack, coroutines);

                AtlasExtensions.RegisterSingleton<ITutorial>(tutorial);
            }
            else
            {
                AtlasExtensions.RegisterSingleton<ITutorial>(new EmptyTutorial());
            }
        }

        void InitCoroutines()
        {
            // Coroutines run on this component, which DontDestroyOnLoad in Awake keeps across
            // scene loads.
            AtlasExtensions.RegisterSingleton<Coroutines>(new Coroutines(this));
        }

        void InitScreenStack()
        {
            var coroutines = AtlasExtensions.Resolve<Coroutines>();

            // Screens share these four property sets. HandleBackButton reads the top screen's
            // Properties to decide whether Escape pops it.
            ScreenProperties viewAndPop = new ScreenProperties(true, false);
            ScreenProperties noViewNorPop = new ScreenProperties(false, false);
            ScreenProperties viewAndPopBlocking = new ScreenProperties(true, true);
            ScreenProperties noViewButPopBlocking = new ScreenProperties(false, true);

            // Each Screens id is paired with its controller and a property set; SceneScreen is
            // built here around _sceneParent, while the other controllers come from inspector
            // fields.
            var screens = new []
            {
                new ScreenData(Screens.Scene,           new SceneScreen(_sceneParent),              viewAndPop),
                new ScreenData(Screens.MainMenu,        _mainMenuPanel,                             noViewNorPop),
                new ScreenData(Screens.Gameplay,        _gameplayPanel,                             noViewNorPop),
                new ScreenData(Screens.Pause,           _pausePanel,                                noViewNorPop),
                new ScreenData(Screens.Hack,            _hackPanel,                                 noViewNorPop),
                new ScreenData(Screens.GameOver,        _gameOverPanel,                             noViewNorPop),
                new ScreenData(Screens.Revive,          _revivePanel,                               noViewNorPop),
                new ScreenData(Screens.TutorialControls,_tutorialControlsPanel,                     noViewNorPop),
                new ScreenData(Screens.TutorialRules,   _turorialColorsPanel,                       noViewNorPop),
                new ScreenData(Screens.TutorialCombos,  _tutorialCombosPanel,                       noViewNorPop),
                new ScreenData(Screens.CharacterIAP,    _characterSelectionScreen,                  viewAndPopBlocking),
                new ScreenData(Screens.CharacterUnlock, _loterryPanel,                              viewAndPopBlocking),
                new ScreenData(Screens.Shop,            _shopPanel,                                 viewAndPopBlocking),
                new ScreenData(Screens.Cheats,          _cheatsPanel,                               viewAndPopBlocking),
                new ScreenData(Screens.Gift,            _giftPanel,                                 viewAndPopBlocking),
                new ScreenData(Screens.RewardedVideo,   _rewardedVideoPanel,                        viewAndPop),
                new ScreenData(Screens.Localization,    _localizationPanel,                         viewAndPopBlocking)
            };

            _screenStack = new ScreenStack(screens, coroutines);

            AtlasExtensions.RegisterSingleton<ScreenStack>(_screenStack);
            // Must follow the stack's creation because NavigationAnalytics is given _screenStack.
            MonitorScreenStack();
        }

        void InitAdProviders()
        {
            var dispatcher = GetComponent<MainThreadDispatcher>();
            var applovinListener = GetComponent<AppLovinListener>();
            var applovinSDK = "APPLOVIN_SDK_KEY";
            // This one object is listed as both an interstitial provider and a video provider.
            var applovin = new AppLovinInterstitialAndVideoAds(applovinSDK, applovinListener);

            var interstitialProviders = new IInterstitialAdProvider[]
            {
                new ChartboostInterstitialAds(),
                new AdmobInterstitialAds("ADMOB_INTERSTITIAL_UNIT_ID"),
                applovin
            };

            var videoProviders = new IVideoAdProvider[]
            {
                new ChartboostVideoAds(),
                new AdmobVideoAds("ADMOB_VIDEO_UNIT_ID", dispatcher),
                new AdColonyVideoAds(adColonyAppId, adColonyZoneId),
                new VungleVideoAds(vungleAppId, string.Empty),
                new UnityVideoAds("UNITY_ADS_GAME_ID", !_buildConfig.EnableAds),
                applovin
            };

            // Kept in the static field and registered so InitRewardedVideos and InitInterstitials
            // can resolve it.
            Ads = new FENBENOR.Ads(interstitialProviders, videoProviders);
            AtlasExtensions.RegisterSingleton<IAds>(Ads);
        }

        void InitLeaderboards()
        {
            ISocialLogin socialLogin = new SocialLogin();
            // Authentication is attempted here, before the leaderboards and, later, the
            // achievements are built on this social login.
            socialLogin.TryAuthenticate();

            var androidLeaderboards = new AndroidLeaderboards(socialLogin, leaderboardID, logger);

            AtlasExtensions.RegisterSingleton<ILeaderboards>(androidLeaderboards);
            // Registered so InitAchievements and UpdateSocialLoginPreference can resolve it.
            AtlasExtensions.RegisterSingleton<ISocialLogin>(socialLogin);
        }

        void InitAchievements()
        {
            var socialLogin = AtlasExtensions.Resolve<ISocialLogin>();
            var achievments = new AndroidAchievements(socialLogin);

            // Score and combo checkers test a GameStatus. For example, a status with Score 512
            // meets Score100 and Score500 but not Score1000. The checkers are stored in static
            // fields on AchievementCheckers and each also receives the profile.
            AchievementCheckers.Score100 = new AchievementChecker<GameStatus>(achievments, Achievements.Score100, x => x.Score >= 100, _playerProfile);
            AchievementCheckers.Score500 = new AchievementChecker<GameStatus>(achievments, Achievements.Score500, x => x.Score >= 500, _playerProfile);
            AchievementCheckers.Score1000 = new AchievementChecker<GameStatus>(achievments, Achievements.Score1000, x => x.Score >= 1000, _playerProfile);

            AchievementCheckers.ComboX5 = new AchievementChecker<GameStatus>(achievments, Achievements.ComboX5, x => x.Combo >= 5, _playerProfile);
            AchievementCheckers.ComboX10 = new AchievementChecker<GameStatus>(achievments, Achievements.ComboX10, x => x.Combo >= 10, _playerProfile);
            AchievementCheckers.ComboX50 = new AchievementChecker<GameStatus>(achievments, Achievements.ComboX50, x => x.Combo >= 50, _playerProfile);

            // Unlock checkers test the CharacterUnlocker instead, against counts of 2, 4 and 11.
            AchievementCheckers.Unlocked1Character = new AchievementChecker<CharacterUnlocker>(achievments, Achievements.Unlocked1, x => x.UnlockedCharacterCount() >= 2, _playerProfile);
            AchievementCheckers.Unlocked3Characters = new AchievementChecker<CharacterUnlocker>(achievments, Achievements.Unlocked3, x => x.UnlockedCharacterCount() >= 4, _playerProfile);
            AchievementCheckers.Unlocked10Characters = new AchievementChecker<CharacterUnlocker>(achievments, Achievements.Unlocked10, x => x.UnlockedCharacterCount() >= 11, _playerProfile);

            AtlasExtensions.RegisterSingleton<IAchievements>(achievments);
        }

        void InitShop()
        {
            var receiptValidator = new EmptyReceiptValidator ();
            // The shop catalogue is built from IAPs.All.
            var shopProducts = new ShopProducts(IAPs.All);

            Shop shop = new Shop(shopProducts, receiptValidator, PurchaseRestorer , logger);
            AtlasExtensions.RegisterSingleton<Shop>(shop);
        }

        void Update()
        {
            HandleBackButton();
        }

        /// <summary>
        /// Every check below uses the top screen captured before any push or pop, so one key press
        /// acts on a single screen. For example, on Gameplay it pushes Pause, and the Pause branch
        /// only fires on the next press.
        /// </summary>
        void HandleBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ScreenData current = _screenStack.Top();

                if (current.Id.Equals(Screens.Revive))
                {
                    _revivePanel.CancelButtonHandler();
                }

                if (current.Id.Equals(Screens.Gameplay))
                {
                    _screenStack.Push(Screens.Pause);
                }

                if (current.Id.Equals(Screens.Pause))
                {
                    var pause = (PauseScreen)current.Screen;
                        
                    // Escape on the pause screen toggles resuming; a second press cancels a resume
                    // already started.
                    if(pause.Resuming())
                    {
                        pause.CancelResuming();
                    }
                    else
                    {
                        pause.StartResuming();
                    }
                }

                if (current.Properties.HandlesBackButton)
                {
                    _screenStack.Pop();
                }

                // Escape on the main menu or the game-over screen quits the app.
                bool exitGame = current.Id.Equals(Screens.GameOver) || current.Id.Equals(Screens.MainMenu);
                if (exitGame)
                {
                    Application.Quit();
                }
            }
        }
    }
}

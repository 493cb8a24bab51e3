// The two scenes, built in code as their scene files would hold them: the loader scene, and the run scene with
// the game's services, camera, screens and every prefab the game instantiates. Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Builder;

namespace Example
{
    /// <summary>
    /// BuildRun works in a fixed order: layer names, inactive prefab holders, core services,
    /// camera, assets, screens, then the manager. Placeholders come last, so they fill only
    /// references the explicit building left unset.
    /// </summary>
    public static class Scene
    {
        /// <summary>The project's physics layers, from 8 on.</summary>
        public static readonly string[] Layers = { "Wall", "BouncyWall", "SmashyWall", "PlayerLine", "Checkpoint", "Finishline", "Pickup" };

        public static void BuildLoader()
        {
            GameObject loader = Obj("PreGameLoader");
            // The loader's serialized ball field gets a plain child transform; Set reaches it even
            // if it is private.
            Set(loader.AddComponent<PreGameLoader>(), "ball", Obj("LoaderBall", loader.transform).transform);
        }

        public static void BuildRun()
        {
            // Names fill layer slots from 8 on: Wall is layer 8 and Pickup is layer 14.
            for (int i = 0; i < Layers.Length; i++) LayerMask.layerNames[8 + i] = Layers[i];

            GameObject prefabs = Obj("Prefabs");
            // Deactivated at once, so every template built under it is inactive in the hierarchy
            // and stays unseen until instantiated.
            prefabs.SetActive(false);
            // Made with Ui so it is a RectTransform. Obj calls under it, such as
            // PreviewBallController, then make UI objects too.
            GameObject uiPrefabs = Ui("UIPrefabs", null);
            uiPrefabs.SetActive(false);

            GameObject core = Obj("_Core");
            Obj("Main", core.transform, typeof(Main));
            Obj("EventSystem", core.transform, typeof(EventSystem));
            Obj("AdsManager", core.transform, typeof(AdsManager));
            Obj("AudioManager", core.transform, typeof(AudioManager));
            // Both recorder components share one object; Moments.Recorder is added before
            // MomentsRecorder.
            Obj("MomentsRecorder", core.transform, typeof(Moments.Recorder), typeof(MomentsRecorder));
            GameObject grid = Obj("BackgroundGrid", core.transform, typeof(MeshRenderer));
            grid.GetComponent<MeshRenderer>().sharedMaterial = Material("Grid", Color.white);
            // The grid's material gets _Stretch set to 1 before BackgroundGrid is added on the
            // next line.
            grid.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Stretch", 1f);
            grid.AddComponent<BackgroundGrid>();

            BuildCamera();
            Assets assets = Obj("Assets", core.transform).AddComponent<Assets>();
            // The Assets component and both prefab holders go to Content.Build.
            Content.Build(assets, prefabs.transform, uiPrefabs.transform);

            GameObject ui = Ui("UI", null);
            ((RectTransform)ui.transform).sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
            // Screens are built under UI before the footer, so the footer is created after every
            // screen.
            BuildScreens(ui.transform, uiPrefabs.transform);
            GameObject footer = Ui("FooterBar", ui.transform, typeof(CanvasGroup), typeof(FooterBar));
            UIScreenManager manager = Obj("UIScreenManager", core.transform).AddComponent<UIScreenManager>();
            // footerBar receives the footer's CanvasGroup, not its FooterBar script.
            Set(manager, "footerBar", footer.GetComponent<CanvasGroup>());

            // uiPrefabs is the prefab holder, so every prefab-named placeholder ends up under that
            // inactive UI holder.
            FillPlaceholders(UnityHost.SceneRoots, uiPrefabs.transform);
        }

        static void BuildCamera()
        {
            GameObject cam = Obj("GameCamera");
            cam.tag = "MainCamera";
            // A z of -10 puts the camera in front of the z = 0 plane.
            cam.transform.position = new Vector3(0, 0, -10);
            // Orthographic size is half the visible height, so 9 shows 18 world units from top to
            // bottom.
            cam.AddComponent<Camera>().orthographicSize = 9f;
            GameObject outer = Obj("OuterWall", cam.transform, typeof(MeshRenderer));
            outer.GetComponent<MeshRenderer>().sharedMaterial = Material("OuterWall", Color.white);
            GameObject bg = Obj("Background", cam.transform, typeof(MeshRenderer));
            bg.GetComponent<MeshRenderer>().sharedMaterial = Material("Background", Color.white);
            bg.AddComponent<Background>();
            // GameCamera is added last, after its OuterWall and Background children exist.
            cam.AddComponent<GameCamera>();
        }

        /// <summary>
        /// The screen object is named after its menu value and sized to the UI root. menuType is
        /// set by reflection, so it needs no public setter.
        /// </summary>
        static T MakeScreen<T>(Transform ui, UIMenus menu) where T : UIScreenBase
        {
            GameObject go = Ui(menu.ToString(), ui, typeof(CanvasGroup));
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)ui).sizeDelta;
            T screen = go.AddComponent<T>();
            Set(screen, "menuType", menu);
            return screen;
        }

        /// <summary>Labels whose text comes from the Copy sheet in the chosen language.</summary>
        static void Labels(Component screen, params string[] copyIds)
        {
            // Each copy id makes a child named after it, with a text component and a
            // TranslationElement whose translationID is that id.
            foreach (string id in copyIds)
                Set(Ui(id, screen.transform, typeof(TextMeshProUGUI)).AddComponent<TranslationElement>(), "translationID", id);
        }

        static void BuildScreens(Transform ui, Transform uiPrefabs)
        {
            HomeScreen home = MakeScreen<HomeScreen>(ui, UIMenus.Home);
            Labels(home, "home_howToPlay", "home_moreGames");
            GameObject logo = Ui("LogoAnim", home.transform, typeof(Animation));
            logo.GetComponent<Animation>().clip = Clip("Logo", 1f);
            MainMenuLogoAnim logoAnim = logo.AddComponent<MainMenuLogoAnim>();
            Set(logoAnim, "ballTransform", Ui("LogoBall", logo.transform, typeof(Image)).transform);
            home.logoAnim = logoAnim;

            Labels(MakeScreen<ModeSelectScreen>(ui, UIMenus.ModeSelect), "mode_challangeLevels", "mode_endless", "mode_dailyChallenge", "mode_dailyEndless", "mode_minimal", "mode_survival");

            // Both level select screens are built the same way, each with its own grid and button
            // templates, so uiPrefabs gets two of each.
            foreach (UIMenus menu in new[] { UIMenus.LevelSelect, UIMenus.MinimumBounceLevelSelect })
            {
                LevelSelectScreen select = MakeScreen<LevelSelectScreen>(ui, menu);
                select.scrollRect = Ui("ScrollView", select.transform, typeof(ScrollRect)).GetComponent<ScrollRect>();
                ((RectTransform)select.scrollRect.transform).sizeDelta = ((RectTransform)ui).sizeDelta;
                select.scrollContainer = (RectTransform)Ui("Content", select.scrollRect.transform).transform;
                select.scrollRect.content = select.scrollContainer;
                select.scrollRect.vertical = false;
                // Scroll changes are routed to the screen's ScrollRectChanged.
                select.scrollRect.onValueChanged.AddListener(select.ScrollRectChanged);
                GameObject gridPrefab = Ui("LevelSetGrid", uiPrefabs);
                ((RectTransform)gridPrefab.transform).sizeDelta = new Vector2(720, 600);
                LevelSetGrid grid = gridPrefab.AddComponent<LevelSetGrid>();
                grid.rectTransform = (RectTransform)gridPrefab.transform;
                select.levelGridPrefab = grid;
                select.levelButtonPrefab = Ui("SetLevelButton", uiPrefabs, typeof(Button)).AddComponent<SetLevelButton>();
                select.communityButtonPrefab = Ui("CommunityLevelButton", uiPrefabs, typeof(Button)).AddComponent<CommunityLevelButton>();
                select.minBounceButtonPrefab = Ui("MinBounceLevelButton", uiPrefabs, typeof(Button)).AddComponent<MinBounceLevelButton>();
            }

            MakeScreen<GameScreen>(ui, UIMenus.Game);

            GameEndScreen end = MakeScreen<GameEndScreen>(ui, UIMenus.GameEnd);
            GameObject gifPreview = Ui("GifPreview", uiPrefabs, typeof(TweenableElement));
            gifPreview.AddComponent<GifPreview>();
            // The preview is a template under uiPrefabs, and the initializer on the end screen
            // refers to it.
            Set(Ui("GifPreviewInitializer", end.transform).AddComponent<GifPreviewInitializer>(), "preview", gifPreview.GetComponent<GifPreview>());
            GameObject crown = Ui("CrownAnim", end.transform, typeof(Animation));
            // The crown clip calls PlayCrownSound half a second in.
            crown.GetComponent<Animation>().clip = Clip("CrownAnim", 1f, (0.5f, "PlayCrownSound"));
            end.crownAnim = crown.AddComponent<DiamondToCrownAnim>();

            MakeScreen<GameEndAdsScreen>(ui, UIMenus.GameEndAds);

            SettingsScreen settings = MakeScreen<SettingsScreen>(ui, UIMenus.Settings);
            Labels(settings, "settings_language", "settings_removeAds", "settings_restorePurchases", "settings_supportHelp", "settings_credits");
            Ui("SoundToggle", settings.transform).AddComponent<SoundMusicToggle>().mode = SoundMusicToggle.SoundMusicToggleMode.Sound;
            Ui("MusicToggle", settings.transform).AddComponent<SoundMusicToggle>().mode = SoundMusicToggle.SoundMusicToggleMode.Music;

            LanguageScreen languages = MakeScreen<LanguageScreen>(ui, UIMenus.Languages);
            // Runs from en up to LENGTH but not including it, making one button per language
            // labelled with the enum value's name.
            for (var l = DTranslation.eLanguage.en; l < DTranslation.eLanguage.LENGTH; l++)
            {
                GameObject button = Ui("Language_" + l, languages.transform, typeof(Image));
                Ui("Label", button.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = l.ToString();
            }

            CustomiseScreen customise = MakeScreen<CustomiseScreen>(ui, UIMenus.Customise);
            Labels(customise, "customise_nextUnlock", "customise_points");
            customise.customiseButtonPrefab = Ui("CustomiseButton", uiPrefabs, typeof(Button), typeof(CustomiseButton)).transform;
            GameObject preview = Obj("PreviewBallController", uiPrefabs, typeof(Animator));
            // bounceIn calls OnFirstbounce at 0.2 s and OnCompelte at its end, 0.5 s.
            preview.GetComponent<Animator>().clips.Add(Clip("bounceIn", 0.5f, (0.2f, "OnFirstbounce"), (0.5f, "OnCompelte")));
            preview.GetComponent<Animator>().clips.Add(Clip("bounceOut", 0.3f));
            preview.AddComponent<CustomisePreviewBall>().animator = preview.GetComponent<Animator>();
            customise.previewBallControllerPrefab = preview;

            Labels(MakeScreen<StatsScreen>(ui, UIMenus.Stats), "stats_communityStats");
        }
    }
}

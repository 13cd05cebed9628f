/*
 * Routes taps on GUITexture buttons to game actions by button name. Update acts only on frames
 * where the primary mouse button goes down. It tests every enabled GUITexture against the pointer
 * and passes each hit's name to the two-argument CheckGUIClick. That method's case-sensitive
 * switch calls into MenuManager, GameManager, GunSelection, StaticVariables and the billing and
 * ads singletons. Each scene change stores its target in LoadingGame.levelname first and then
 * loads LoadingScene. Names that match no case fall through the switch and do nothing.
 */
using UnityEngine;

    public class ClickEventManager : MonoBehaviour
    {
    /// <summary>
    /// Written as 0 by STORE_HOME, THEME_HOME and HOME, and as 2 by STORE_GUNSELECTION; this class
    /// never reads it.
    /// </summary>
    public static int mIndex;

        /// <summary>
        /// Hands every GUITexture under a new tap to CheckGUIClick, with its name and object.
        /// </summary>
        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            // FindObjectsOfType returns only active objects, and the enabled check skips disabled
            // components. If one tap lands on several overlapping buttons, each of them is handled
            // in the same frame.
            foreach (GUITexture button in FindObjectsOfType(typeof(GUITexture)))
            {
                if (button.enabled && button.HitTest(Input.mousePosition))
                    CheckGUIClick(button.name, button.gameObject);
            }
        }

        /// <summary>
        /// Single-argument variant that logs the name and reacts only to "Setting". Because
        /// matching is case-sensitive, "Setting" is a different name from "SETTINGS" in the
        /// overload below.
        /// </summary>
        public static void CheckGUIClick(string clickedGUI)
        {
            if (clickedGUI == null)
                return;

            Debug.Log(clickedGUI);
            switch (clickedGUI)
            {
                case "Setting":
                    Debug.Log("setting clicked");
                    break;
            }
        }
        public static void CheckGUIClick(string clickedGUI, GameObject _obj)
        {
            // A null name returns before the switch is reached.
            if (clickedGUI == null)
                return;

            switch (clickedGUI)
            {
                case "SETTINGS":
                    MenuManager._menuManager.OnSettingsClick();
                    break;
                case "ZOOM":
                    break;
                case "ACCEL":
                    GameManager._manager.acclometer = !GameManager._manager.acclometer;
                    break;
                case "PLAY":
                    MenuManager._menuManager.OnPlayClick();
                    break;
                // The mission number 1, 2 or 3 goes straight to OnStartMission. The case labels
                // must match the button names exactly as they are spelled, or the tap is ignored.
                case "SATRT MISSION 1":
                    MenuManager._menuManager.OnStartMission(1);
                    break;
                case "SATRT MISSION 2":
                    MenuManager._menuManager.OnStartMission(2);
                    break;
                case "SATRT MISSION 3":
                    MenuManager._menuManager.OnStartMission(3);
                    break;
                case "NEXT":
                    MenuManager._menuManager.NextButtonClick();
                    break;
                case "NEXT1":
                    MenuManager._menuManager.NextButtonClick1();
                    break;
                case "NEXT2":
                    MenuManager._menuManager.NextButtonClick2();
                    break;
                case "PRE":
                    MenuManager._menuManager.PreButtonClick();
                    break;
                case "PRE1":
                    MenuManager._menuManager.PreButtonClick1();
                    break;
                case "PRE2":
                    MenuManager._menuManager.PreButtonClick2();
                    break;
                case "PLAYMISSION":
                    GameManager._manager.OFFLevelDetails();
                    break;
                case "SHOOT":
                    GameManager._manager.BulletShoot();
                    break;
                case "SETTINGS_HOME":
                    MenuManager._menuManager.OnSettingsHome();
                    break;
                case "STORE":
                    MenuManager._menuManager.OnStoreClick();
                    break;
                case "STORE_HOME":
                    // The home buttons reset mIndex to 0 before handing off to MenuManager or
                    // reloading Menu.
                    mIndex = 0;
                    MenuManager._menuManager.ONStoreHomeClick();
                    break;
                case "STORE_GUNSELECTION":
                    // Sets mIndex to 2 and then returns to the Menu scene through the loading
                    // scene.
                    mIndex = 2;
                    LoadingGame.levelname = "Menu";
                    Application.LoadLevel("LoadingScene");
                    break;
                case "GUN0":
                    // GUN0 to GUN4 store the index 0 to 4 before sending SetGun, so the index is
                    // already set when SetGun runs. Camera.main is null when no enabled camera is
                    // tagged MainCamera, and the call would then throw.
                    StaticVariables._selectedGunNumber = 0;
                    Camera.main.SendMessage("SetGun");
                    break;
                case "GUN1":
                    StaticVariables._selectedGunNumber = 1;
                    Camera.main.SendMessage("SetGun");
                    break;
                case "GUN2":
                    StaticVariables._selectedGunNumber = 2;
                    Camera.main.SendMessage("SetGun");
                    break;
                case "GUN3":
                    StaticVariables._selectedGunNumber = 3;
                    Camera.main.SendMessage("SetGun");
                    break;
                case "GUN4":
                    StaticVariables._selectedGunNumber = 4;
                    Camera.main.SendMessage("SetGun");
                    break;
                case "GUNBUYBUTTON":
                    Camera.main.SendMessage("BUYGUN");
                    break;
                case "THEME_HOME":
                    mIndex = 0;
                    MenuManager._menuManager.OnThemeHomeClick();
                    break;
                case "GUNSELECTION_PLAY":
                    // Theme1 and Theme2 start at their own first level. Any other ThemeName, null
                    // included, loads Theme3Level1.
                    if (StaticVariables.ThemeName == "Theme1")
                    {
                        LoadingGame.levelname = "Theme1Level1";
                        Application.LoadLevel("LoadingScene");
                    }
                    else if (StaticVariables.ThemeName == "Theme2")
                    {
                        LoadingGame.levelname = "Theme2Level1";
                        Application.LoadLevel("LoadingScene");
                    }
                    else
                    {
                        LoadingGame.levelname = "Theme3Level1";
                        Application.LoadLevel("LoadingScene");
                    }
                    break;
                case "PAUSE":
                    GameManager._manager.LevelPause();
                    break;
                case "SOUND":
                    // The flag flips before ChangeTexture is sent. GameObject.Find returns null
                    // when no active object is named AudioEffect, and the SendMessage call would
                    // then throw.
                    StaticVariables.soundOff = !StaticVariables.soundOff;
                    GameObject.Find("AudioEffect").SendMessage("ChangeTexture");
                    break;
                case "HOME":
                    mIndex = 0;
                    LoadingGame.levelname = "Menu";
                    Application.LoadLevel("LoadingScene");
                    break;
                case "NEXT MISSION":
                    GameManager._manager.NextMission();
                    break;
                case "RETRY":
                    // Application.loadedLevelName is the current scene, so RETRY reloads the same
                    // level through the loading scene.
                    LoadingGame.levelname = Application.loadedLevelName;
                    Application.LoadLevel("LoadingScene");
                    break;
                case "RETRY MISSION":
                    LoadingGame.levelname = "GunSelection";
                    Application.LoadLevel("LoadingScene");
                    break;
                case "STORE_NEXT":
                    MenuManager._menuManager.OnStoreNext();
                    break;
                case "STORE_PRE":
                    MenuManager._menuManager.OnStorePre();
                    break;
                case "GUN_NEXT":
                    GunSelection._gunSelection.NextButtonGUN();
                    break;
                case "GUN_PRE":
                    GunSelection._gunSelection.PreButtonGUN();
                    break;
                case "UNLOCK_ALL_LEVELS":
                    // These SKU indices must match the order used by
                    // OBMENOInApps.purchaseSucessEvent: 2 unlocks levels, 1 unlocks guns and 0
                    // removes ads. BUY 0 also uses index 0, and BUY 1 to BUY 5 use 3 to 7, so
                    // allSkus needs at least eight entries.
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[2]);
                    break;
                case "UNLOCK_ALL_GUNS":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[1]);
                    break;
                case "REMOVE_ADS":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[0]);
                    break;
                case "RATE_US":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.mtsgames.frontiertargetsniper&hl=en");
                    break;
                case "BUY 0":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[0]);
                    break;
                case "BUY 1":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[3]);
                    break;
                case "BUY 2":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[4]);
                    break;
                case "BUY 3":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[5]);
                    break;
                case "BUY 4":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[6]);
                    break;
                case "BUY 5":
                    GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[7]);
                    break;
                case "MG":
                    // Calls through only when Instance tests true, so a missing ads manager is
                    // skipped.
                    if (OBMENOAdsManager.Instance)
                    {
                        OBMENOAdsManager.Instance.ShowMoreGames();
                    }
                    break;
                case "SHARE":
                    if (OBMENOAdsManager.Instance)
                    {
                        OBMENOAdsManager.Instance.Share();
                    }
                    break;
                case "P CODE":
                    break;

            }

        }
    }

/// <summary>
/// Holds the shared strings and numbers used across the game: pool, sound bus and clip names, UI
/// element and animation names, result-screen text, PlayerPrefs keys, event and message names,
/// TextMesh Pro inline sprite tags and analytics labels. Every member is a public static field
/// rather than const or readonly, so the values come from the static initializer and any code can
/// reassign them at runtime.
/// </summary>
public static class LorletecConstants {
    #region KEYWORD CONSTANTS

        public static string MYSTERY_BOX_COUNTER_KEY = "MysteryBoxKey";

        public static int MYSTERY_BOX_ACTIVATE_CTR = 2;

    #endregion

    #region AUDIO CONSTANTS

        public static string CUSTOMER_POOL = "CustomerPool";
        public static string CUSTOMER_PREFAB = "baseCustomer";

        /// <summary>
        /// Code that reads these fields gets only the string, so changing a value changes which
        /// name is used, while renaming a field does not.
        /// </summary>
        public static string SOUNDBUS_VO_LORLETEC = "VO_lorletec";
        public static string SOUNDBUS_VO_ANNE = "VO_anne";
        public static string SOUNDBUS_SFX = "SFX";
        public static string SOUNDBUS_AMBIENCE = "Ambience";
        public static string SOUNDBUS_BGM = "BGM";

        public static string AMBIENCE_CUSTOMER = "AmbientCustomer";

        public static string SOUND_PUTFOOD = "PutFood";
        public static string SOUND_POURDRINK = "PourDrinks";
        public static string SOUND_BUTTONPRESS = "ButtonPress";
        public static string SOUND_COINCOLLECT = "CoinCollect";
        public static string SOUND_CORRECTFOOD = "CorrectFood";
        public static string SOUND_GOALREACHED = "GoalReached";
        public static string SOUND_LEVELCOMPLETE = "LevelComplete";
        public static string SOUND_MYSTERYBOX_OPEN = "MysteryBoxOpen";
        public static string SOUND_MYSTERYBOX_PICKUP = "MysteryBoxPickup";
        public static string SOUND_PLATE = "Plate";
        public static string SOUND_TIMER = "Timer";
        public static string SOUND_TRASHBIN = "TrashBin";
        public static string SOUND_WRONGFOOD = "WrongFood";
        public static string SOUND_UI_SLIDEIN = "SlideIn_LorletecUI";
        public static string SOUND_UI_SLIDEOUT = "SlideOut_LorletecUI";

        public static string VO_LORLETEC_AFTERCOLLECTINGPAYMENT = "vo_aftercollectingpayment";
        public static string VO_LORLETEC_AFTERGIVINGORDER = "vo_aftergivingorder";
        public static string VO_LORLETEC_AFTERGIVINGORDERFAST = "vo_aftergivingorderfast";
        public static string VO_LORLETEC_FOODISREADY = "vo_foodisready";
        public static string VO_LORLETEC_GAMESTART = "vo_gamestart";
        public static string VO_LORLETEC_ITEMSHOP = "vo_itemshop";
        public static string VO_LORLETEC_MAINMENU = "vo_mainmenu";
        public static string VO_LORLETEC_MYSTERYBOXAPPEAR = "vo_mysteryboxappear";
        public static string VO_LORLETEC_MYSTERYBOXOPENING = "vo_mysteryboxopening";
        public static string VO_LORLETEC_RESULTFAILED = "vo_resultfailed";
        public static string VO_LORLETEC_RESULTVICTORY = "vo_resultvictory";
        public static string VO_LORLETEC_TIMERRUNNINGOUT = "vo_timerrunningout";
        public static string VO_LORLETEC_WRONGORDER = "vo_mali";

        public static string VO_ANNE_IDLE = "vo_anne_uybilis";
        public static string VO_ANNE_ARRIVE = "vo_anne_pabilijoke";
        public static string VO_ANNE_LEAVE = "vo_anne_byelove";

        public static string BGM_GAME = "GameScreen_BGM";
        public static string BGM_MENU = "Menu_BGM";
        

    #endregion

    #region COLOR CONSTANTS

        /// <summary>
        /// Declared in descending order: 80, 60, 30.
        /// </summary>
        public static int PATIENCE_VERYHIGH = 80;    
        public static int PATIENCE_HIGH = 60;
        public static int PATIENCE_LOW = 30;
        
    #endregion

    #region UI ELEMENT NAMES

        public static string UI_SHOP_ELEMENT = "ShopMenu";
        public static string UI_GOAL_ELEMENT = "InGameHud";
        public static string UI_PAUSE_ELEMENT = "PauseMenu";
        public static string UI_RESULT_ELEMENT = "ResultScreen";
        public static string UI_CONTINUE_ELEMENT = "ContinueScreen";
        public static string UI_CONFIRM_ELEMENT = "ConfirmationScreen";
        public static string UI_OVERLAY_ELEMENT = "Overlay";

    #endregion

    #region ANIMATION CONSTANTS

        public static string ANIM_CAMERA_RESTART = "cameraAnimRestart";
        public static string ANIM_CAMERA_START = "cameraAnimStart";
        public static string ANIM_CAMERA_END = "cameraAnimEnd";

    #endregion
    
    #region RESULT SCREEN TEXT CONSTANT

        /// <summary>
        /// Player-facing English text, kept here exactly as it should read.
        /// </summary>
        public static string UI_RESULT_OBJECTIVE1_TEXT = "Complete the objective to unlock new level!";
        public static string UI_RESULT_OBJECTIVE2_TEXT = "Play this level again to get the 2nd star!";
        public static string UI_RESULT_OBJECTIVE3_TEXT = "Play this level again to get the 3rd star!";
        public static string UI_RESULT_OBJECTIVE4_TEXT = "You've collected all the stars from this level!";

    #endregion
    
    #region PLAYERPREFS CONSTANT

        public static string PLAYERPREFS_BGMSETTINGS = "BGMSetting";
		public static string PLAYERPREFS_SFXSETTINGS = "SFXSetting";

    #endregion

    #region GAMEPLAY CONSTANTS

        public static int TARGET_GOALS = 2;
        public static int MAX_STAGE = 3;
        
        public static string POOLNAME_TRAYS = "Trays";
        public static string POOLNAME_DRINKS = "Drinks";

    #endregion

    #region MESSAGE NAME

    /// <summary>
    /// Global event names; code refers to the field, and the string value is what is sent.
    /// </summary>
    public static string EVENT_GLOBAL_EXIT_EARLY = "ON_EXIT_EARLY";
    public static string EVENT_GLOBAL_RESTART = "ON_RESTART_BTN_PRESSED";
    public static string EVENT_GLOBAL_RETURN = "ON_RETURN_TO_MM";
    public static string EVENT_GLOBAL_START_PLAY = "ON_START_PLAY";

    /// <summary>
    /// The numbered names are the generic name followed by a digit from 0 to 3.
    /// </summary>
    public static string MESSAGE_NAME_VIAND_GENERIC = "VIAND";
    public static string MESSAGE_NAME_VIAND0 = "VIAND0";
    public static string MESSAGE_NAME_VIAND1 = "VIAND1";
    public static string MESSAGE_NAME_VIAND2 = "VIAND2";
    public static string MESSAGE_NAME_VIAND3 = "VIAND3";

    #endregion

    #region MESSAGE NAME SUFFIX

    /// <summary>
    /// Suffix strings kept apart from the base names they are joined to.
    /// </summary>
    public static string MESSAGE_SUFFIX_DOTWEEN_POP = "_POP";
    public static string MESSAGE_SUFFIX_VFX_PLAY = "_PLAY";
    public static string MESSAGE_SUFFIX_VFX_STOP = "_STOP";

    #endregion

    #region INLINE GRAPHIC CONSTANTS

        public static string IMAGE_CUSTOMERS = "icon_customersObjective";
        public static string IMAGE_SCORE = "icon_Score";
        public static string IMAGE_COINS = "icon_coin";

        /// <summary>
        /// Static field initializers run in textual order, so the IMAGE_ fields must stay above
        /// these lines or they would still be null here. INLINEGRAPHIC_COINS becomes "
        /// &lt;sprite=\"icon_coin\" index=0&gt;", a TextMesh Pro sprite tag with a leading space.
        /// </summary>
        public static string INLINEGRAPHIC_COINS = " <sprite=\"" + IMAGE_COINS + "\" index=0>";
        public static string INLINEGRAPHIC_SCORE = " <sprite=\"" + IMAGE_SCORE + "\" index=0>";
        public static string INLINEGRAPHIC_CUSTOMERS = " <sprite=\"" + IMAGE_CUSTOMERS + "\" index=0>";
        /// <summary>
        /// This tag spells the sprite name out directly instead of building it from an IMAGE_
        /// field.
        /// </summary>
        public static string INLINEGRAPHIC_GEM = " <sprite=\"icon_Gem\" index=0>";
    #endregion

    #region ANALYTICS CONSTANT

    public static string FIRST_REGULAR_MYSTERY_BOX = "fMysteryBox";
    public static string COMPLETED_LEVEL_CNT = "LevelCompletedCnt";

    // Event Action
    public static string TRACKING_REWARDS = "Rewards";
    public static string TRACKING_GAME = "Game";
    public static string TRACKING_LEVEL = "Level";
    public static string TRACKING_ITEMS = "Items";
    public static string TRACKING_POWERUPUSED = "PowerupUsed";
    public static string TRACKING_COSTUME_USED = "CostumeBought";
    public static string TRACKING_COSTUME_COMPLETE = "All";
    public static string TRACKING_LEVEL_PLAYED = "LevelPlayed";
    public static string TRACKING_AREA_PLAYED = "AreaPlayed";
    public static string TRACKING_LEVEL_FAILED = "LevelFailed";
    public static string TRACKING_COINS_COLLECTED = "CoinsCollected";
    public static string TRACKING_MYSTERY_BOX_COLLECTED = "MysteryBoxCollected";

    #endregion
}

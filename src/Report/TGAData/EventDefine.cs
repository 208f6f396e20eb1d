/*
 * String constants and plain data classes for analytics reporting. Event lists event names,
 * Property lists property keys, and SDKType and PageType hold lowercase names. Property1 to
 * Property10 are field bags whose field names repeat snake_case keys such as coins_count and
 * page_type. All classes are internal, being top-level with no access modifier.
 */
namespace Report.TGAData
{
    /// <summary>
    /// Each value is a lowercase name with underscores. COINS_COUNT holds the same text as
    /// Property.COINS_COUNT; they are separate constants in separate classes.
    /// </summary>
    class Event
    {
        public const string DNU = "dnu";
        public const string DAU = "dau";
        /// <summary>
        /// The retain constants carry the numbers 1, 2, 4, 6, 13, 20 and 29 in both name and value.
        /// </summary>
        public const string DNU_RETAIN_1 = "dnu_retain_1";
        public const string DNU_RETAIN_2 = "dnu_retain_2";
        public const string DNU_RETAIN_4 = "dnu_retain_4";
        public const string DNU_RETAIN_6 = "dnu_retain_6";
        public const string DNU_RETAIN_13 = "dnu_retain_13";
        public const string DNU_RETAIN_20 = "dnu_retain_20";
        public const string DNU_RETAIN_29 = "dnu_retain_29";
        public const string GAME_DURATION = "game_duration";
        public const string HOMEPAGE_SHOW = "homepage_show";
        public const string PLAYBTN_CLICK = "playbtn_click";
        public const string GIFTBOX_CLICK = "giftbox_click";
        public const string GIFTBOX_SHOW = "giftbox_show";
        public const string COLLECT_CLICK = "collect_click";
        public const string BUY_ROLE_BTN_CLICK = "buyrolebtn_click";
        public const string BUY_ROLE_BTN_SHOW = "buyrolebtn_show";
        public const string COMBO_BTN_CLICK = "combobtn_click";
        public const string COMBO_BTN_SHOW = "combobtn_show";
        public const string CLOSE_BTN_CLICK = "closebtn_click";
        public const string REVIVAL_POPUP_SHOW = "revivalpopup_show";
        public const string RESULT_PAGE_SHOW = "resultpage_show";
        public const string SETTING_PAGE_SHOW = "settingpage_show";
        public const string REMOVE_ADD_USER = "removeadd_user";
        public const string VIDEO_BTN_CLICK = "videobtn_click";
        public const string VIDEO_PLAY_START = "videoplay_start";
        public const string VIDEO_PLAY_SUCCESS = "videoplay_success";
        public const string VIDEO_SHOW_SUCCESS = "videoshow_success";
        public const string VIDEO_SOURCE_START = "videosource_start";
        public const string VIDEO_SOURCE_SUCCESS = "videosource_success";
        public const string COINS_COUNT = "coins_count";
        public const string REMOVE_ADD_CLICK = "removeadd_click";
        public const string BUY_BUFF_CLICK = "buybuff_click";
        public const string BUY_BUFF_SHOW = "buybuff_show";
        public const string BUY_BUFF_BTN_CLICK = "buybuffbtn_click";
        public const string BUY_BUFF_BTN_SHOW = "buybuffbtn_show";
        public const string BUY_SUCCESS = "buy_success";
        public const string GIFT_BOX_NO_ADS = "giftbox_noads";
        public const string VIDEO_SOURCE_PRELOAD = "videosource_preload";
        public const string VIDEO_SOURCE_TRUE = "videosource_true";
        public const string COINS_APPWALL_ENGA = "coins_appwall_enga";
        public const string COINS_APPWALL_ENGA_NUM = "coins_appwall_enga_num";
    }

    /// <summary>
    /// Keys from IP to DURATION begin with '#', and keys from CHANNEL onward do not. Device_MODEL
    /// has mixed casing only in its name, and its value is lowercase.
    /// </summary>
    class Property
    {
        public const string IP = "#ip";
        public const string COUNTRY = "#country";
        public const string CITY = "#city";
        public const string OS_VERSION = "#os_version";
        public const string MANUFACTURER = "#manufacturer";
        public const string OS = "#os";
        public const string DEVICE_ID = "#device_id";
        public const string Device_MODEL = "#device_model";
        public const string NETWORK_TYPE = "#network_type";
        public const string DURATION = "#duration";
        public const string CHANNEL = "channel";
        public const string CURRENT_LEVEL = "current_level";
        public const string CURRENT_SCORE = "current_score";
        public const string COINS_COUNT = "coins_count";
        public const string ROLE_ID = "role_id";
        public const string ADD_TYPE = "add_type";
        public const string PAGE_TYPE = "page_type";
        public const string SERVICE_TYPE = "service_type";
    }

    class SDKType
    {
        public const string SYNATIVE = "synative";
        public const string UNITY = "unity";
        public const string APPLOVIN = "applovin";
    }

    /// <summary>
    /// Four page names as lowercase strings, alongside the string page_type fields in Property6,
    /// Property7, Property8 and Property10.
    /// </summary>
    class PageType
    {
        public const string HOME = "home";
        public const string BATTLE = "battle";
        public const string RESULT = "result";
        public const string SETTING = "setting";
    }

    /// <summary>
    /// Property1 alone has register_time and otherwise matches Property2. Int fields start at 0 and
    /// string fields at null.
    /// </summary>
    class Property1
    {
        public int best_level = 0;
        public int best_score = 0;
        public int coins_count = 0;
        public int role_id = 0;
        public string register_time;
    }

    /// <summary>
    /// The same four ints as Property1, without register_time.
    /// </summary>
    class Property2
    {
        public int best_level = 0;
        public int best_score = 0;
        public int coins_count = 0;
        public int role_id = 0;   
    }

    /// <summary>
    /// Adds current_level and current_score to Property2's fields.
    /// </summary>
    class Property3
    {
        public int current_level = 0;
        public int current_score = 0;
        public int best_level = 0;
        public int best_score = 0;
        public int coins_count = 0;
        public int role_id = 0;        
    }

    /// <summary>
    /// Property3 without best_level and best_score.
    /// </summary>
    class Property4
    {
        public int current_level = 0;
        public int current_score = 0; 
        public int coins_count = 0;
        public int role_id = 0;
    }

    /// <summary>
    /// A single string field, channel, null until set.
    /// </summary>
    class Property5
    {
        public string channel;
    }

    /// <summary>
    /// Property4's fields plus page_type.
    /// </summary>
    class Property6
    {
        public int current_level = 0;
        public int current_score = 0;
        public int coins_count = 0;
        public int role_id = 0;
        public string page_type;
    }

    class Property7
    {
        public string page_type;
    }

    /// <summary>
    /// The only class with add_type.
    /// </summary>
    class Property8
    {
        public string page_type;
        public string add_type;
    }

    /// <summary>
    /// Only coins_count, starting at 0.
    /// </summary>
    class Property9
    {
        public int coins_count = 0;
    }

    /// <summary>
    /// Property2's fields plus page_type.
    /// </summary>
    class Property10
    {
        public int best_level = 0;
        public int best_score = 0;
        public int coins_count = 0;
        public int role_id = 0;
        public string page_type;
    }
}

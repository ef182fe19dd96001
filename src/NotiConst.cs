/*
 * Gives names to string literals and does nothing else: the class has only public const string
 * members, no methods and no state. The comments around the constants group them by feature area,
 * including the hall, bag, user info, mail, VIP, stickers, ranking, store, sign-in, benefits,
 * month card, the B2 table, activities, guilds, friends, tasks, zone selection, matching, chat,
 * bankruptcy, loading and settings. Within a feature the names mostly follow one pattern: a
 * COMMAND_ key and a COMMAND_CLOSE_ key, VIEW_ keys for that screen, and _REQ/_RES pairs. Each
 * member is const, so the compiler copies its literal into every place that uses it. What
 * identifies an entry at run time is therefore its string value, not the member name.
 */
using UnityEngine;

public class NotiConst
{
    /// <summary>
    /// Unlike most values here, these two are PascalCase ("StartUp", "DispatchMessage"). The
    /// default string equality in C# is ordinal and case-sensitive, so "startup" would not match.
    /// </summary>
    public const string START_UP = "StartUp";
    public const string DISPATCH_MESSAGE = "DispatchMessage";

    /// <summary>
    /// These two connection states have different values. A comparison against the success key
    /// never matches the failed key, and the login-success key below is a third, separate value.
    /// </summary>
    public const string SOCKET_CONNECT_SUCCESS = "socket_connect_success";
    public const string SOCKET_CONNECT_FAILED = "socket_connect_failed";
    //socket登录成功
    public const string SOCKET_LOGIN_SUCCESS = "socket_login_success";
    /// <summary>
    /// The disconnect value keeps the socket_ prefix shared by all four socket keys, so a prefix
    /// search on "socket_" finds the whole group.
    /// </summary>
    public const string SOCKET_CONNECT_DISCONNECT = "socket_connect_disconnect";

    /// <summary>
    /// This key sits outside any commented group. Its value starts with "view_", not the "ui_"
    /// prefix used by the hall keys that follow.
    /// </summary>
    public const string VIEW_UPDATE_COIN_GEN = "view_update_coin_gen";

    //发送大厅的命令
    public const string COMMAND_HALL = "command_hall";


    //发送关闭大厅的命令
    public const string COMMAND_CLOSE_HALL = "command_close_hall";

    //激活大厅界面
    public const string VIEW_HALL_ACTIVE = "ui_hall_active";

    /// <summary>
    /// The value mixes a lower-case "ui_" prefix with an upper-case tail. An ordinal comparison
    /// against an all-lower-case spelling of the same text fails, so copy the exact literal when
    /// matching it.
    /// </summary>
    public const string VIEW_HALL_SEND_SYS_MSG = "ui_VIEW_HALL_SEND_SYS_MSG";

    /// <summary>
    /// The value starts with "hall_view_" rather than "ui_" or "view_", so a search for hall keys
    /// by the "ui_" prefix will not find it.
    /// </summary>
    public const string VIEW_HALL_UPDATE_SYS_NUM = "hall_view_update_sys_num";

    /// <summary>
    /// The value uses the same mixed-case form as the system-message key above: lower-case "ui_"
    /// followed by the upper-case identifier text.
    /// </summary>
    public const string VIEW_HALL_UPDATE_INFO = "ui_VIEW_HALL_UPDATE_INFO";

    /// <summary>
    /// Only the value is all lower case here. The identifier is upper case as usual, so a
    /// case-sensitive search for the identifier text will not hit the literal.
    /// </summary>
    public const string VIEW_HALL_CHECK_GAME_AGAIN = "ui_view_hall_check_game_again";

    //广告
    public const string VIEW_HALL_ADS = "ui_view_ads";

    /// <summary>
    /// The value drops "hall" and reads "ui_view_task_tips_num", which means searching values for
    /// "hall" skips this key and the benefit-tips key below.
    /// </summary>
    public const string VIEW_HALL_TASK_TIPS_NUM = "ui_view_task_tips_num";

    /// <summary>
    /// The value omits "hall" as well. It differs from the task-tips value only in "boon" versus
    /// "task".
    /// </summary>
    public const string VIEW_HALL_BOON_TIPS_NUM = "ui_view_boon_tips_num";

    /// <summary>
    /// The go-to-game and quick-play values differ only in their last words. They are distinct
    /// strings, so code comparing them by equality treats them as separate entries.
    /// </summary>
    public const string VIEW_HALL_GOTO_GAME = "ui_view_goto_game";

    public const string VIEW_HALL_QUICK_PLAY = "ui_view_quick_play";

    public const string VIEW_HALL_CHAT_MESSAGE = "ui_view_chat_message";

    /// <summary>
    /// The value carries no "hall" or "view" part even though the key is listed among the hall
    /// entries.
    /// </summary>
    public const string SELECT_COUNTRY = "ui_select_country";

    public const string USER_INFO_VIEW = "ui_user_info_view";

    /// <summary>
    /// The value is the identifier text itself. Renaming the identifier with a refactoring tool
    /// does not change the string, so any code that compares raw strings keeps working only if the
    /// literal stays as it is.
    /// </summary>
    public const string VIEW_HALL_ANNOUNCEMEN = "VIEW_HALL_ANNOUNCEMEN";

    /// <summary>
    /// The value "notification_s" shares no words with the identifier. Searching values for "hall"
    /// or "view" will not find this key.
    /// </summary>
    public const string VIEW_HALL_NOTIFICATION = "notification_s";

    /// <summary>
    /// The open and close keys below carry no feature name in either identifier or value, unlike
    /// the per-feature COMMAND_ and COMMAND_CLOSE_ pairs elsewhere in the class.
    /// </summary>
    public const string VIEW_OPEN = "view_open";

    public const string VIEW_CLOSE = "view_close";

    public const string VIEW_HALL_RESET_TIME = "ui_view_reset_time";
    /// <summary>
    /// The value starts with "view_hall_", while the reset-time key just above uses "ui_view_". The
    /// hall keys do not share one prefix.
    /// </summary>
    public const string VIEW_HALL_OFFER_NUM = "view_hall_offer_num";

    /// <summary>
    /// The value follows the "view_hall_" form, the same as the offer-count key.
    /// </summary>
    public const string VIEW_HALL_USER_KICKED = "view_hall_user_kicked";


    //道具界面
    public const string BAG_VIEW = "ui_bag_view";
    /// <summary>
    /// The other bag values start with "ui_bag_", but this one starts with "view_bag_", so a prefix
    /// search on "ui_bag_" misses it.
    /// </summary>
    public const string BAG_VIEW_REMOVE = "view_bag_remove";
    /// <summary>
    /// Identifiers say TAP but values say "tag" ("ui_bag_view_tag_all", "ui_bag_view_tag_box").
    /// Search by identifier in code and by "tag" in data or logs.
    /// </summary>
    public const string BAG_VIEW_TAP_ALL = "ui_bag_view_tag_all";

    public const string BAG_VIEW_TAP_BOX = "ui_bag_view_tag_box";

    /// <summary>
    /// Opening the box UI and the box tab (71) are separate values, so selecting the tab and
    /// opening the box are distinct keys.
    /// </summary>
    public const string BAG_VIEW_OPEN_BOX_UI = "ui_bag_view_open_box_ui";

    public const string BAG_VIEW_ON_USE_ITEM = "ui_bag_view_on_use_item";

    //使用结果
    public const string BAG_VIEW_CURRENCY = "ui_bag_view_currency";

    /// <summary>
    /// The identifier starts with mixed-case "Bag_", unlike the other BAG_ identifiers. C#
    /// identifiers are case-sensitive, so "BAG_VIEW_RESULT_ITEM" does not resolve to it.
    /// </summary>
    public const string Bag_VIEW_RESULT_ITEM = "ui_bag_view_result";

    /// <summary>
    /// The sell-view group has four keys: open (82), remove (84), init (86) and click (88). All
    /// four values share the "ui_bag_sell_" prefix.
    /// </summary>
    public const string BAG_ITEM_SELL_VIEW = "ui_bag_sell_view";

    public const string BAG_ITEM_SELL_VIEW_REMOVE = "ui_bag_sell_view_remove";

    public const string BAG_ITEM_SELL_VIEW_INIT = "ui_bag_sell_view_init";

    public const string BAG_ITEM_SELL_CLICK = "ui_bag_sell_click";

    //指令用户信息
    public const string COMMAND_USER_INFO = "command_user_info";

    //指令关闭用户信息
    public const string COMMAND_CLOSE_USER_INFO = "command_close_user_info";

    /// <summary>
    /// This key and the rename, set-data and update keys below all use the "view_user_" value
    /// prefix. They belong to the screen opened by the user-info command above.
    /// </summary>
    public const string VIEW_USER_MODIFY_INFO_ACTIVE = "view_user_modify_info_active";

    public const string VIEW_USER_RENAME_UPDATE_BTN = "view_user_rename_update_btn";

    public const string VIEW_USER_RENAME_ON_CLICK = "view_user_rename_on_click";

    public const string VIEW_USER_INFO_SET_DATA = "view_user_info_set_data";

    public const string VIEW_USER_INFO_UPDATE_AVATAR = "view_user_info_update_avatar";

    public const string VIEW_USER_INFO_UPDATE_FLAG = "view_user_info_update_flag";

    /// <summary>
    /// The value is "view_user_update_title", without the "info_" part the avatar and flag values
    /// carry. Keep that in mind when searching values by prefix.
    /// </summary>
    public const string VIEW_USER_INFO_UPDATE_TITLE = "view_user_update_title";

    /// <summary>
    /// This modify-info open/close pair is separate from the plain user-info pair above, so each
    /// screen has its own open and close values.
    /// </summary>
    public const string COMMAND_MODIFY_USER_INFO = "command_modify_user_info";

    public const string COMMAND_MODIFY_CLOSE_USER_INFO = "command_modify_close_user_info";

    //指令称号
    public const string COMMAND_TITLE = "command_title";

    //指令关闭称号
    public const string COMMAND_CLOSE_TITLE = "command_close_title";

    public const string VIEW_USER_TITLE_INIT = "view_user_title_init";

    public const string VIEW_USER_TITLE_GET = "view_user_title_get";

    public const string VIEW_USER_TITLE_UN_GET = "view_user_title_un_get";

    /// <summary>
    /// The identifier is spelled VIRE_..._SENG_, but the value reads "view_user_title_send_update".
    /// Refer to it in code by the identifier as written.
    /// </summary>
    public const string VIRE_USER_TITLE_SENG_UPDATE = "view_user_title_send_update";

    //指令更换头像
    public const string COMMAND_CHANGE_AVATAR = "command_change_avatar";

    //指令关闭更换头像
    public const string COMMAND_CLOSE_CHANGE_AVATAR = "command_close_change_avatar";

    public const string VIEW_CHANGE_AVATAR_INIT = "view_change_avatar_init";

    public const string VIEW_CHANGE_AVATAR_HIT = "view_change_avatar_hit";

    /// <summary>
    /// The value mentions a buff and an auto switch, yet the key sits under the change-avatar
    /// commands. Its placement here does not tie it to that screen's values.
    /// </summary>
    public const string VIEW_USER_BUFF_CLICK_AI_AUTO = "view_user_buff_click_ai_auto";

    //指令邮件
    public const string COMMAND_MAIL = "command_mail";

    /// <summary>
    /// The mail close value follows the "command_close_" form, the same shape as most
    /// COMMAND_CLOSE_ keys.
    /// </summary>
    public const string COMMAND_CLOSE_MAIL = "command_close_mail";

    public const string VIEW_MAIL_UPDATE_LIST = "view_mail_update_list";

    public const string VIEW_MAIL_INIT = "view_mail_init";

    /// <summary>
    /// The value begins "viwe_mail_", so a search for "view_mail_" will not find this key even
    /// though its neighbours match.
    /// </summary>
    public const string VIEW_MAIL_SEND_OPEN = "viwe_mail_send_open";

    /// <summary>
    /// Both attachment values are spelled "attachents". The response key below is the same string
    /// with "_res" added.
    /// </summary>
    public const string VIEW_MAIL_GET_ATTACHMENTS = "view_mail_get_attachents";

    public const string VIEW_MAIL_GET_ATTACHMENTS_RES = "view_mail_get_attachents_res";

    /// <summary>
    /// The tab-change value is the only mail value not about the list, send or attachments, and it
    /// still uses the "view_mail_" prefix.
    /// </summary>
    public const string VIEW_MAIL_TAB_CHANGE = "view_mail_tab_change";

    //指令vip
    public const string COMMAND_VIP = "view_vip";

    /// <summary>
    /// The open key for VIP has the value "view_vip", while this close key has "command_close_vip".
    /// The pair does not share a prefix, and the open value matches the view pattern instead of
    /// "command_".
    /// </summary>
    public const string COMMAND_CLOSE_VIP = "command_close_vip";

    public const string VIEW_VIP_UPDATE_CENTER = "view_vip_center";

    /// <summary>
    /// Recharge, help, send-gift and benefit-level are four separate values under "view_vip_", each
    /// distinct from the "view_vip_center" value above.
    /// </summary>
    public const string VIEW_VIP_RECHARGE = "view_vip_recharge";

    public const string VIEW_VIP_HELP = "view_vip_help";

    public const string VIEW_VIP_SEND_GIFT = "view_vip_send_gift";

    public const string VIEW_VIP_BENEFIT_LV = "view_vip_benefit_lv";


    /// <summary>
    /// Like the VIP open key, the VIP-gift open key has a "view_" value, "view_vip_gift", while its
    /// close key below uses "command_close_".
    /// </summary>
    public const string COMMAND_VIP_GIFT = "view_vip_gift";

    public const string COMMAND_CLOSE_VIP_GIFT = "command_close_vip_gift";

    public const string VIEW_VIP_GIFT_INIT = "view_vip_gift_init";

    // ***************************** 描述：贴纸 *****************************
    //指令贴纸
    public const string COMMAND_STICKER = "command_sticker";

    /// <summary>
    /// From here on the sticker group follows a consistent pattern: a "command_" open and close
    /// pair, then "view_sticker_" keys.
    /// </summary>
    public const string COMMAND_CLOSE_STICKER = "command_close_sticker";

    public const string VIEW_STICKER_INIT = "view_sticker_init";

    /// <summary>
    /// The identifier says DEFSYN and the value says "def_syn". The next identifier says UDATE but
    /// its value says "update".
    /// </summary>
    public const string VIEW_STICKER_DEFSYN = "view_sticker_def_syn";

    public const string VIEW_STICKER_UDATE_LIST = "view_sticker_update_list";

    public const string VIEW_STICKER_SEND_DRAW = "view_sticker_send_draw";

    /// <summary>
    /// The draw request and response are the same text except for the "_res" suffix, a pattern the
    /// send-set, upgrade and speed-upgrade pairs below repeat.
    /// </summary>
    public const string VIEW_STICKER_SEND_DRAW_RES = "view_sticker_send_draw_res";

    //升级贴纸
    public const string COMMAND_UPGRADE_STICKER = "command_upgrade_sticker";

    /// <summary>
    /// The close value is "command_upgrade_close_sticker", with "close" after "upgrade". It is not
    /// "command_close_upgrade_sticker".
    /// </summary>
    public const string COMMAND_UPGRADE_CLOSE_STICKER = "command_upgrade_close_sticker";

    /// <summary>
    /// The value is "view_upgrade_init_view", with no "sticker" in it, so a search for
    /// "view_sticker_" misses this key.
    /// </summary>
    public const string VIEW_STICKER_UPGRADE_INIT_VIEW = "view_upgrade_init_view";

    public const string VIEW_STICKER_SEND_SET = "view_sticker_send_set";

    public const string VIEW_STICKER_SEND_SET_RES = "view_sticker_send_set_res";

    public const string VIEW_STICKER_SEND_UPGRADE = "view_sticker_send_upgrade";

    public const string VIEW_STICKER_SEND_UPGRADE_RES = "view_sticker_send_upgrade_res";

    public const string VIEW_STICKER_SEND_SPEED_UPGRADE = "view_sticker_send_speed_upgrade";

    /// <summary>
    /// The speed-upgrade pair has a distinct value from the plain upgrade pair above, so the two
    /// responses are separate keys.
    /// </summary>
    public const string VIEW_STICKER_SEND_SPEED_UPGRADE_RES = "view_sticker_send_speed_upgrade_res";

    public const string VIEW_STICKER_OPEN_PREVIEW = "view_sticker_open_preview";

    //指令贴纸抽奖
    public const string COMMAND_STICKER_DRAW = "view_stciker_draw";

    /// <summary>
    /// The sticker draw, make and preview open keys use values starting "view_stciker_". Their
    /// close keys, like this one, use "view_close_sticker_", so a search for one spelling finds
    /// only half of each pair.
    /// </summary>
    public const string COMMAND_CLOSE_STICKER_DRAW = "view_close_sticker_draw";

    public const string VIEW_STICKER_DRAW_INIT_VIEW = "view_sticker_draw_init_view";

    /// <summary>
    /// The value repeats "draw" twice ("view_sticker_draw_draw_rev_msg"), exactly as the identifier
    /// does.
    /// </summary>
    public const string VIEW_STICKER_DRAW_DRAW_REV_MSG = "view_sticker_draw_draw_rev_msg";

    //指令贴纸制作
    public const string COMMAND_STICKER_MAKE = "view_stciker_make";

    public const string COMMAND_CLOSE_STICKER_MAKE = "view_close_sticker_make";

    public const string VIEW_STICKER_MAKE_INIT_VIEW = "view_sticker_make_init_view";

    public const string VIEW_STICKER_SEND_MAKE_REQ = "view_sticker_send_make_req";

    /// <summary>
    /// This make request/response pair follows the same "_req"/"_res" suffix pattern as the sticker
    /// pairs above.
    /// </summary>
    public const string VIEW_STICKER_SEND_MAKE_RES = "view_sticker_send_make_res";

    //预览贴纸
    public const string COMMAND_STICKER_PREVIEW = "view_stciker_preview";

    public const string COMMAND_CLOSE_STICKER_PREVIEW = "view_close_sticker_preview";

    /// <summary>
    /// The value contains upper-case "PREVIEW" in the middle ("view_sticker_PREVIEW_init_view"). A
    /// case-sensitive comparison against an all-lower-case spelling fails.
    /// </summary>
    public const string VIEW_STICKER_PREVIEW_INIT_VIEW = "view_sticker_PREVIEW_init_view";


    // ***************************** 描述：排行榜 *****************************
    public const string COMMAND_RANK = "view_rank";

    /// <summary>
    /// Like several later feature pairs, the rank pair uses "view_rank" and "view_close_rank" as
    /// values rather than a "command_" prefix.
    /// </summary>
    public const string COMMAND_CLOSE_RANK = "view_close_rank";

    public const string VIEW_RANK_UPDATE_CURRANK = "view_rank_update_currank";

    public const string VIEW_RANK_REFRESH_DATA = "view_rank_refresh_data";

    /// <summary>
    /// The tab, refresh and current-rank keys all share the "view_rank_" prefix with the open value
    /// "view_rank".
    /// </summary>
    public const string VIEW_RANK_TAB_ON = "view_rank_tab_on";

    // ***************************** 描述：商店 *****************************
    public const string COMMAND_STORE = "command_store";

    public const string COMMAND_CLOSE_STORE = "command_close_store";

    public const string VIEW_STORE_INIT = "view_store_init";

    public const string VIEW_STORE_BUY = "view_store_buy";

    /// <summary>
    /// The buy request key above and this response differ only by "_res".
    /// </summary>
    public const string VIEW_STORE_BUY_RES = "view_store_buy_res";

    /// <summary>
    /// The value is spelled "prochase", matching the identifier. The three list-update keys then
    /// differ only in "prochase", "common" and "vip".
    /// </summary>
    public const string VIEW_STORE_UPDATE_PROCHASE_LIST = "view_store_update_prochase_list";

    public const string VIEW_STORE_UPDATE_COMMON_LIST = "view_store_update_common_list";

    public const string VIEW_STORE_UPDATE_VIP_LIST = "view_store_update_vip_list";

    /// <summary>
    /// The identifier and value both read "purchast". Keep that spelling when matching the value.
    /// </summary>
    public const string VIEW_STORE_PURCHAST = "view_store_purchast";

    //打开活动界面
    public const string VIEW_STORE_OPEN_ACTIVITY_VIEW = "view_store_open_activity_view";

    //指令活动
    public const string COMMAND_STORE_ACTIVITY = "command_store_activity";

    /// <summary>
    /// This store-activity close key goes with the command in the previous line. Its values use
    /// "command_store_activity" rather than "command_activity".
    /// </summary>
    public const string COMMAND_CLOSE_STORE_ACTIVITY = "command_close_store_activity";

    public const string VIEW_STORE_ACTIVITY_INIT = "view_store_activity_init";

    public const string VIEW_STORE_ACTIVITY_PAGE_RIGHT = "view_store_activity_page_right";

    /// <summary>
    /// The identifier says ACTICITY but the value says "activity", so matching the page-left value
    /// by text uses the normal spelling.
    /// </summary>
    public const string VIEW_STORE_ACTICITY_PAGE_LEFT = "view_store_activity_page_left";

    //指令签到
    public const string COMMAND_SIGN_IN = "command_sign_in";

    /// <summary>
    /// The sign-in pair uses "command_" values, like the store and mail pairs.
    /// </summary>
    public const string COMMAND_CLOSE_SIGN_IN = "command_close_sign_in";

    public const string VIEW_SIGN_IN_INIT = "view_sign_in_init";

    public const string VIEW_SEND_SIGN_IN_INFO = "view_send_sign_in_info";

    /// <summary>
    /// The identifier says SNED but the value says "view_send_sign_in_info_res", the request value
    /// from the line above with "_res" added.
    /// </summary>
    public const string VIEW_SNED_SIGN_IN_INFO_RES = "view_send_sign_in_info_res";

    public const string VIEW_SEND_SIGN_IN_SIGN_IN = "view_send_sign_in_sign_in";

    /// <summary>
    /// The sign-in action pair repeats "sign_in" twice in its value
    /// ("view_send_sign_in_sign_in_res"), matching the identifier.
    /// </summary>
    public const string VIEW_SEND_SIGN_IN_SIGN_IN_RES = "view_send_sign_in_sign_in_res";

    ///指令 福利中心
    public const string COMMAND_BOON = "command_boon";

    /// <summary>
    /// The benefit centre uses "boon" in both identifiers and values. Its keys split into actions
    /// (VIEW_BOON_REWARD_*) and per-tab data keys (VIEW_BOON_SET_DATA_*).
    /// </summary>
    public const string COMMAND_CLOSE_BOON = "command_close_boon";

    /// <summary>
    /// This general set-data key is a separate value from the five per-tab set-data keys further
    /// down, each of which adds a tab suffix.
    /// </summary>
    public const string VIEW_BOON_SET_DATA = "view_boon_set_data";

    //点击领取月卡
    public const string VIEW_BOON_REWARD_MONTH_CARD = "view_boon_reward_month_card";

    //福利签到index登录福利online在线cdkey
    /// <summary>
    ///  点击领取登录奖励
    /// </summary>
    public const string VIEW_BOON_REWARD_LOGIN = "view_boon_reward_login";

    /// <summary>
    /// The online and CD-key reward keys complete the reward-action set with the login and
    /// month-card rewards above.
    /// </summary>
    public const string VIEW_BOON_REWARD_ONLINE = "view_boon_reward_online";

    public const string VIEW_BOON_REWARD_CD_KEY = "view_boon_reward_cd_key";

    /// <summary>
    /// The five per-tab data keys run month card, sign, login, online and CD key. Their values all
    /// start "view_boon_set_data_".
    /// </summary>
    public const string VIEW_BOON_SET_DATA_MONTH_CARD = "view_boon_set_data_month_card";

    public const string VIEW_BOON_SET_DATA_SIGN = "view_boon_set_data_sign";

    public const string VIEW_BOON_SET_DATA_LOGIN = "view_boon_set_data_login";

    public const string VIEW_BOON_SET_DATA_ONLINE = "view_boon_set_data_online";

    public const string VIEW_BOON_SET_DATA_CD_KEY = "view_boon_set_data_cd_key";

    ///指令 月卡
    public const string COMMAND_MONTH_CARD = "command_month_card";

    /// <summary>
    /// The month-card screen has its own open and close pair, separate from the month-card tab
    /// inside the benefit centre.
    /// </summary>
    public const string COMMAND_CLOSE_MONTH_CARD = "command_close_month_card";

    public const string VIEW_MONTH_CARD_SET_DATA = "view_month_card_set_data";

    /// <summary>
    /// This reward value, "view_month_card_reward_month_card", differs from the benefit centre's
    /// month-card reward value, so the two screens fire distinct keys.
    /// </summary>
    public const string VIEW_MONTH_CARD_REWARD_MONTH_CARD = "view_month_card_reward_month_card";


    //指令B2牌桌
    public const string COMMAND_B2_TABLE = "command_b2_table";

    //打开开始游戏界面
    public const string VIEW_B2_BEGIN_GAME = "view_b2_begin_game";

    //打开开始界面初始化桌子
    public const string VIEW_B2_BEGIN_GAME_INIT_TABLE = "VIEW_B2_BEGIN_GAME_INIT_TABLE";

    //打开游戏界面显示玩家发牌的过程
    public const string VIEW_B2_TABLE_GAME_DEAL = "view_b2_table_game_deal";

    //打开游戏界面显示玩家发牌完毕
    public const string VIEW_B2_TABLE_GAME_DEAL_END = "view_b2_table_game_deal_end";

    //牌桌请求移动移动牌
    public const string VIEW_B2_TABEL_REQ_MOVE = "view_b2_table_req_move";

    //牌桌打开游戏开始
    public const string VIEW_B2_TBALE_ON_START = "view_b2_tbale_on_start";

    //牌桌玩家开始移动智能移动
    public const string VIEW_B2_TABEL_ALL_MOVE = "view_b2_table_all_move";

    //牌桌打开提示界面
    public const string VIEW_B2_TABLE_TIPS_CARDS = "view_b2_table_tips_cards";

    /// <summary>
    /// Six hand-type tip keys follow the "view_b2_table_tips_" value prefix, and all six values
    /// differ.
    /// </summary>
    public const string VIEW_B2_TABLE_TIPS_STRAIGHT_FLUSH = "view_b2_table_tips_straight_flus";

    public const string VIEW_B2_TABLE_TIPS_FOUR_SINGLE = "view_b2_table_tips_four_single";

    public const string VIEW_B2_TABLE_TIPS_GOURD = "view_b2_table_tips_gourd";

    public const string VIEW_B2_TABLE_TIPS_FLUSH = "view_b2_table_tips_flush";

    public const string VIEW_B2_TABLE_TIPS_THREE = "view_b2_table_tips_three";

    public const string VIEW_B2_TABLE_TIPS_PAIR = "view_b2_table_tips_pair";
    //发送上下文（界面是否可以操作）
    //auto_play //智能开关 //hint_cards //提示结果
    public const string VIEW_B2_TABLE_UPDATE_BTN_PLAY = "view_b2_table_update_btn_play";
    //遍历玩家手上的所有牌，如果有选择则从选择里移除。否则添加
    public const string VIEW_B2_TABLE_ON_CLICK_CARD = "view_b2_table_on_click_card";
    //返回提示结果
    //hint_cards//提示牌组
    //auto_play //智能出牌开关
    public const string VIEW_B2_TABLE_HINT_RES = "view_b2_table_hint_res";
    //发送移动出牌请求
    public const string VIEW_B2_TABLE_SEND_MOVE_REQ = "view_b2_table_send_move_req";
    //result_tag //结果标示（0：出牌成功，-1：非法操作不能出牌，-2：只有一手牌必须出牌）
    //players //当前桌子玩家信息列表
    //move_player_seat //出牌玩家座位
    //next_player_seat //下一个出牌玩家座位
    //action //出牌动作（decard：失败出牌，match：成功出牌）
    //cards //玩家出的牌组
    //all_scores //当前血池和房间分数和
    public const string VIEW_B2_TABLE_SEND_MOVE_RES = "view_b2_table_send_move_res";

    //发送过牌请求
    public const string VIEW_B2_TABLE_SEND_PASS_REQ = "view_b2_table_send_pass_req";
    //result_tag //结果标示（0：出牌成功，-1：非法操作不能出牌，-2：只有一手牌必须出牌）
    //players //当前桌子玩家信息列表
    //move_player_seat //出牌玩家座位
    //next_player_seat //下一个出牌玩家座位
    //action //出牌动作（decard：失败出牌，match：成功出牌）
    //cards //玩家出的牌组
    //all_scores //当前血池和房间分数和
    public const string VIEW_B2_TABLE_SEND_PASS_RES = "view_b2_table_send_pass_res";

    //打开贴纸界面
    public const string VIEW_B2_TABLE_SHOW_STICKER_UI = "view_b2_table_show_sticker_ui";
    //打开活动界面
    public const string VIEW_B2_TABLE_SHOW_ACTIVITY_UI = "view_b2_table_show_activity_ui";
    //打开礼物界面
    public const string VIEW_B2_TABLE_GIVE_GIFT_UI = "view_b2_table_show_give_gift_ui";
    //点击玩家
    //info_data //用户详细信息
    public const string VIEW_B2_TABLE_ON_CLICK_PLAYER = "view_b2_table_on_click_player";
    //点击出牌记录
    public const string VIEW_B2_TABLE_ON_CLICK_CARDS_RECORD = "view_b2_table_on_click_cards_record";
    //点击历史记录
    public const string VIEW_B2_TABLE_ON_CLICK_HISTORY = "view_b2_table_on_click_history";

    /// <summary>
    /// As with the hall announcement key, this value is the identifier text in upper case.
    /// </summary>
    public const string VIEW_B2_TABLE_ANNOUNCEMEN = "VIEW_B2_TABLE_ANNOUNCEMEN";


    //指令B2牌桌贴纸
    public const string COMMAND_B2TABLE_STICKER = "command_b2table_sticker";

    /// <summary>
    /// The table-sticker and table-gift open/close pairs use the joined form "b2table" in values.
    /// The view keys below use "b2_table".
    /// </summary>
    public const string COMMAND_CLOSE_B2TABLE_STICKER = "command_close_b2table_sticker";


    public const string VIEW_B2_TABLE_STICKER_INIT = "view_b2_table_sticker_init";

    /// <summary>
    /// The use and noti_use values are distinct, so using a sticker and the notice of its use are
    /// separate keys.
    /// </summary>
    public const string VIEW_B2_TABLE_STICKER_USE = "view_b2_table_sticker_use";

    public const string VIEW_B2_TABLE_STICKER_NOTI_USE = "view_b2_table_sticker_noti_use";



    //指令B2牌桌礼物
    public const string COMMAND_B2TABLE_GIFT = "command_b2table_gift";

    public const string COMMAND_CLOSE_B2TABLE_GIFT = "command_close_b2table_gift";


    public const string VIEW_B2_TABLE_GIFT_INIT = "view_b2_table_gift_init";

    /// <summary>
    /// The gift-use key is separate from the send-gift request and response pair below it.
    /// </summary>
    public const string VIEW_B2_TABLE_GIFT_USE = "view_b2_table_gift_use";

    public const string VIEW_B2_TABLE_SEND_GIFT_REQ = "view_b2_table_send_gift_req";

    /// <summary>
    /// The value is the request value with "_req" swapped for "_res", the same pattern other
    /// request/response pairs follow.
    /// </summary>
    public const string VIEW_B2_TABLE_SEND_GIFT_RES = "view_b2_table_send_gift_res";



    //打开单场结束界面
    public const string COMMAND_B2TBALE_ROUND_RESULT = "comman_b2table_round_result";
    /// <summary>
    /// Both round-result open and close values begin "comman_", and this close value ends "resule".
    /// Match those exact strings.
    /// </summary>
    public const string COMMAND_CLOSE_B2TABLE_ROUND_RESULT = "comman_close_b2table_round_resule";

    /// <summary>
    /// The value ends in "inti", not "init", though the identifier reads INIT.
    /// </summary>
    public const string VIEW_B2TABLE_ROUND_RESULT_INIT = "view_b2table_round_result_inti";

    /// <summary>
    /// The hide key has no matching command. It is a separate value alongside the init key.
    /// </summary>
    public const string VIEW_B2TABLE_ROUND_RESULT_HIDE = "view_b2table_round_result_hide";

    //打开全部归来结果界面
    public const string COMMAND_B2TABLE_ALL_RESULT = "command_b2table_all_result";

    /// <summary>
    /// Both identifier and value spell "colse". Code refers to it as
    /// COMMAND_COLSE_B2TABLE_ALL_RESULT.
    /// </summary>
    public const string COMMAND_COLSE_B2TABLE_ALL_RESULT = "command_colse_b2table_all_result";

    /// <summary>
    /// The value uses "b2_table" with an underscore, unlike the round-result values, which use
    /// "b2table".
    /// </summary>
    public const string VIEW_B2TABLE_ALL_RESULT_INIT = "view_b2_table_all_result_init";

    //活动界面
    public const string COMMAND_DAILY_ACTIVITY = "command_daily_activity";

    public const string COMMAND_CLOSE_DAILY_ACTIVITY = "command_close_daily_activity";

    public const string VIEW_DAILY_UPDATE_INFO = "view_daily_update_info";

    /// <summary>
    /// The daily activity click key and the update-info key share the "view_daily_" prefix with the
    /// command values above.
    /// </summary>
    public const string VIEW_DAILY_ACTIVITY_ON_CLICK = "view_daily_activity_on_click";

    //活动详情
    public const string COMMAND_ACTIVITY_DETAIL = "command_activity_detail";

    public const string COMMAND_CLOSE_ACTIVITY_DETAIL = "command_close_activity_detail";

    public const string VIEW_ACTIVITY_DETAIL_INIT = "view_activity_detail_init";


    /// <summary>
    /// The detail page key uses "view_activity_detail_" in its value, but the two update keys below
    /// use "view_daily_detail_". A prefix search on either finds only part of the group.
    /// </summary>
    public const string VIEW_ACTIVITY_DETAIL_PAGE = "view_activity_detail_page";

    public const string VIEW_ACTIVITY_DETAIL_UPDATE_NORMAL = "view_daily_detail_update_normal";

    /// <summary>
    /// The value ends "persion", matching the identifier.
    /// </summary>
    public const string VIEW_ACTIVITY_DETAIL_UPDATE_PERSION = "view_daily_detail_update_persion";

    //活动排行榜
    public const string COMMAND_ACTIVITY_RANK = "view_activity_rank";

    /// <summary>
    /// The activity-rank pair again uses "view_" values for both open and close, like the rank
    /// pair.
    /// </summary>
    public const string COMMAND_CLOSE_ACTIVITY_RANK = "view_close_activity_rank";

    public const string VIEW_ACTIVITY_RANK_INIT = "view_activity_rank_init";

    /// <summary>
    /// The identifier is spelled ACITIVITY but the value reads
    /// "view_activity_rank_update_role_rank".
    /// </summary>
    public const string VIEW_ACITIVITY_RANK_ROLE_RANK = "view_activity_rank_update_role_rank";

    /// <summary>
    /// The guild-rank key has a "view_daily_detail_" value, not "view_activity_rank_", though it
    /// sits in the activity-rank group.
    /// </summary>
    public const string VIEW_ACTIVITY_GUILD_RANK = "view_daily_detail_update_guild_rank";

    //活动选择
    public const string COMMAND_DAILY_ACTIVITY_MINI = "command_daily_activity_mini";

    public const string COMMAND_CLOSE_DAILY_ACTIVITY_MINI = "command_close_daily_activity_mini";

    /// <summary>
    /// The mini selector has the usual three keys: open, close and init.
    /// </summary>
    public const string VIEW_DAILY_ACTIVITY_MINI_INIT = "view_daily_activity_mini_init";


    ///指令 社交
    public const string COMMAND_SOCIAL = "command_social";
    /// <summary>
    /// Most friend and guild-history keys below use the upper-case identifier text as their value,
    /// unlike the lower-case social keys here.
    /// </summary>
    public const string COMMAND_CLOSE_SOCIAL = "command_close_social";
    //初始化社交界面
    public const string VIEW_SOCIAL_INIT_VIEW = "view_social_init_view";
    //更新工会显示
    public const string VIEW_SOCIAL_UPDATE_GUILD_INFO = "view_social_update_guild_info";
    //更新好友列表
    public const string VIEW_SOCIAL_UPDATE_FRIEND_LIST = "VIEW_SOCIAL_UPDATE_FRIEND_LIST";
    //更新好友数量
    public const string VIEW_SOCIAL_UPDATE_FRIEND_COUNT = "VIEW_SOCIAL_UPDATE_FRIEND_COUNT";

    //初始化工会历史
    public const string VIEW_GUILD_INIT_HISTORY = "VIEW_GUILD_INIT_HISTORY";
    /// <summary>
    /// The member and apply-for values are the identifier text itself, so renaming these
    /// identifiers leaves the strings unchanged.
    /// </summary>
    public const string VIEW_GUILD_INIT_MEMBER = "VIEW_GUILD_INIT_MEMBER";
    public const string VIEW_GUILD_INIT_APPLE_FOR = "VIEW_GUILD_INIT_APPLE_FOR";

    ///创建公会
    public const string COMMAND_GUILD_CREATE = "command_guild_create";
    public const string COMMAND_CLOSE_GUILD_CREATE = "command_close_guild_create";
    /// <summary>
    /// The guild-create group has the full set of keys: open, close, init, request and response.
    /// </summary>
    public const string VIEW_GUILD_CREATE_INIT_VIEW = "view_guild_create_init_view";
    public const string VIEW_GUILD_SEND_CREATE_REQ = "view_guild_send_create_req";
    public const string VIEW_GUILD_SEND_CREATE_RES = "view_guild_send_create_res";

    ///加入公会
    public const string COMMAND_GUILD_JOIN = "command_guild_join";
    public const string COMMAND_CLOSE_GUILD_JOIN = "command_close_guild_join";
    public const string VIEW_GUILD_JOIN_INIT_VIEW = "view_guild_join_init_view";
    public const string VIEW_GUILD_JOIN_UPDATE_LIST_BY_NAME = "view_guild_join_update_list_by_name";
    /// <summary>
    /// Listing by name and listing by country are two separate update keys. The change-country key
    /// (555) is another distinct value.
    /// </summary>
    public const string VIEW_GUILD_JOIN_UPDATE_LIST_BY_COUNTRY = "view_guild_join_update_list_by_country";

    public const string VIEW_GUILD_JOIN_CHANGE_FLAG = "view_guild_join_change_flag";

    /// <summary>
    /// The identifier and value both spell "refreash".
    /// </summary>
    public const string VIEW_GUILD_JOIN_REFREASH = "view_guild_join_refreash";
    //发送搜索工会请求
    public const string VIEW_GUILD_JOIN_SEARCH = "view_guild_join_search";
    //发送申请请求
    public const string VIEW_GUILD_JOIN_APPLY_FOR = "view_guild_join_apply_for";

    public const string VIEW_GUILD_JOIN_CHANGE_COUNTRY = "view_guild_join_change_country";

    ///公会成员管理
    public const string COMMAND_GUILD_MEMBER_MGR = "command_guild_member_mgr";
    public const string COMMAND_CLOSE_GUILD_MEMBER_MGR = "command_close_guild_member_mgr";

    /// <summary>
    /// This close-guild-UI key is separate from the member manager's own close command above.
    /// </summary>
    public const string VIEW_GUILD_CLOSE_GUILD_UI = "view_guild_close_guild_ui";

    /// <summary>
    /// The identifier ends SET_DATE but the value is "view_guild_member_set_data".
    /// </summary>
    public const string VIEW_GUILD_MEMBER_SET_DATE = "view_guild_member_set_data";

    public const string VIEW_GUILD_MEMBER_ON_KICK = "view_guild_member_on_kick";
    public const string VIEW_GUILD_MEMBER_ON_CHANGE_POSITION = "view_guild_member_on_change_position";
    /// <summary>
    /// On-kick (565), send-kick-sure (567) and the kick request/response pair further down are all
    /// distinct values.
    /// </summary>
    public const string VIEW_GUILD_MEMBER_SEND_KICK_SURE = "view_guild_member_send_kick_sure";

    public const string VIEW_GUILD_ON_DISMISS_GUILD = "view_guild_on_dismiss_guild";
    //发送请求会长历史
    public const string VIEW_GUILD_SEND_HISTORY_REQ = "view_guild_send_history_req";
    /// <summary>
    /// The history response matches the request from the line above, with "_res" instead of "_req".
    /// </summary>
    public const string VIEW_GUILD_SEND_HISTORY_RES = "view_guild_send_history_res";

    public const string VIEW_GUILD_SEND_USER_INFO_REQ = "view_guild_send_user_info_req";

    public const string VIEW_GUILD_SEND_USER_INFO_RES = "view_guild_send_user_info_res";
    /// <summary>
    /// 工会申请管理
    /// </summary>
    public const string COMMAND_GUILD_APPLY_FOR = "command_guild_apply_for";
    public const string COMMAND_CLOSE_GUILD_APPLY_FOR = "command_close_guild_apply_for";

    /// <summary>
    /// The value has upper-case "SET" inside otherwise lower-case text, so a case-sensitive match
    /// needs that exact casing.
    /// </summary>
    public const string VIEW_GUILD_APPLY_FOR_SET_DATA = "view_guild_apply_for_SET_data";

    public const string VIEW_GUILD_APPLY_FOR_SEND_DATA = "view_guild_apply_for_send_data";

    /// <summary>
    /// The identifier has no FOR, but the value is "view_guild_apply_for_answer".
    /// </summary>
    public const string VIEW_GUILD_APPLY_ANSWER = "view_guild_apply_for_answer";

    //发送公会信息更新请求
    public const string VIEW_GUILD_SEND_INFO_REQ = "view_guild_send_info_req";

    public const string VIEW_GUILD_SEND_INFO_RES = "view_guild_send_info_res";

    //推荐工会
    public const string VIEW_GUILD_SEND_RECOMMEND_REQ = "view_guild_send_recommend_req";

    /// <summary>
    /// The recommend request and response pair fills the join list, alongside the name-search pair
    /// below.
    /// </summary>
    public const string VIEW_GUILD_SEND_RECOMMEND_RES = "view_guild_send_recommend_res";

    //搜索工会
    public const string VIEW_GUILD_SEND_SEARCH_BY_NAME_REQ = "view_guild_send_search_by_name_req";

    public const string VIEW_GUILD_SEND_SEARCH_BY_NAME_RES = "view_guild_send_search_by_name_res";

    //发送离开公会的请求
    public const string VIEW_GUILD_SEND_LEAVE_REQ = "view_guild_send_leave_req";
    public const string VIEW_GUILD_SEND_LEAVE_RES = "view_guild_send_leave_res";

    //发送公会领取奖励的请求
    public const string VIEW_GUILD_SEND_EXCHANGE_REWARD_REQ = "view_guild_send_exchange_reward_req";
    public const string VIEW_GUILD_SEND_EXCHANGE_REWARD_RES = "view_guild_send_exchange_reward_res";

    ///公会宣言
    public const string COMMAND_GUILD_DECLARATION = "command_guild_declaration";
    public const string COMMAND_CLOSE_GUILD_DECLARATION = "command_close_guild_declaration";

    /// <summary>
    /// The declaration confirm and init keys have "command_" values even though their identifiers
    /// start with VIEW_.
    /// </summary>
    public const string VIEW_GUILD_DECLARATION_CONFIRM = "command_guild_declaration_comfirm";

    public const string VIEW_GUILD_DECLARATION_INIT = "command_guild_declaration_init";

    //发送更新请求公会介绍
    public const string VIEW_GUILD_SEND_UPDARE_INTRODUCTION_REQ = "view_guild_send_update_introduction_req";

    /// <summary>
    /// The identifier says UPDARE but the value says "update". The request on the previous line has
    /// the same split.
    /// </summary>
    public const string VIEW_GUILD_SEND_UPDARE_INTRODUCTION_RES = "view_guild_send_update_introduction_res";

    //发送更新国家请求
    public const string VIEW_GUILD_SEND_UPDATE_COUNTRY_REQ = "view_guild_send_update_country_req";

    public const string VIEW_GUILD_SEND_UPDATE_COUNTRY_RES = "view_guild_send_update_country_res";

    ///贡献
    public const string COMMAND_GUILD_CONTRIBUTE = "command_guild_contribute";
    public const string COMMAND_CLOSE_GUILD_CONTRIBUTE = "command_close_guild_contribute";

    public const string VIEW_GUILD_CONTRIBUTE_INIT = "view_guild_contribute_init";


    public const string VIEW_GUILD_SEND_CONTRIBUTE_REQ = "view_guild_send_contribute_req";

    public const string VIEW_GUILD_SEND_CONTRIBUTE_RES = "view_guild_send_contribute_res";

    /// <summary>
    /// This key and the three change-contribute keys after it use their upper-case identifier text
    /// as the value.
    /// </summary>
    public const string VIEW_GUILD_CHANGE_CONTRIBUTE_OPEN_UI = "VIEW_GUILD_CHANGE_CONTRIBUTE_OPEN_UI";

    public const string COMMAND_GUILD_CHANGE_CONTRIBUTE = "COMMAND_GUILD_CHANGE_CONTRIBUTE";

    public const string COMMAND_CLOSE_CHANGE_GUILD_CONTRIBUTE = "COMMAND_CLOSE_CHANGE_GUILD_CONTRIBUTE";

    public const string VIEW_GUILD_CHANGE_CONTRIBUTE_INIT = "VIEW_GUILD_CHANGE_CONTRIBUTE_INIT";


    //发送公会成员数据请求
    public const string VIEW_GUILD_SEND_MEMBERS_REQ = "view_guild_send_members_req";
    /// <summary>
    /// The members response pairs with the request on the previous line. Like the guild pairs
    /// below, the two differ only in the suffix.
    /// </summary>
    public const string VIEW_GUILD_SEND_MEMBERS_RES = "view_guild_send_members_res";

    //发送申请加入公会请求
    public const string VIEW_GUILD_SEND_REQUEST_REQ = "view_guild_send_request_req";
    public const string VIEW_GUILD_SEND_REQUEST_RES = "view_guild_send_request_res";

    //发送列表加入公会的请求的请求
    public const string VIEW_GUILD_SEND_LIST_REQUESTS_REQ = "view_guild_send_list_requests_req";

    public const string VIEW_GUILD_SEND_LIST_REQUESTS_RES = "view_guild_send_list_requests_res";

    //发送回复加入公会请求
    public const string VIEW_GUILD_SEND_ANSWER_REQUEST_REQ = "view_guild_send_answer_request_req";
    public const string VIEW_GUILD_SEND_ANSWER_REQUEST_RES = "view_guild_send_answer_request_res";

    //发送公会踢人请求
    public const string VIEW_GUILD_SEND_KICK_REQ = "view_guild_send_kick_req";
    public const string VIEW_GUILD_SEND_KICK_RES = "view_guild_send_kick_res";

    //发送公会角色调整请求
    public const string VIEW_GUILD_SEND_CHANGE_ROLE_REQ = "view_guild_send_change_role_req";
    public const string VIEW_GUILD_SEND_CHANGE_ROLE_RES = "view_guild_send_change_role_res";

    //发送解散公会请求
    public const string VIEW_GUILD_SEND_DISMISS_REQ = "view_guild_send_dismiss_req";
    public const string VIEW_GUILD_SEND_DISMISS_RES = "view_guild_send_dismiss_res";

    //发送公会升级请求
    public const string VIEW_GUILD_SEND_UPGRADE_REQ = "view_guild_send_upgrade_req";
    public const string VIEW_GUILD_SEND_UPGRADE_RES = "view_guild_send_upgrade_res";

    /// <summary>
    /// The value "view_guild_check_member_tips" shares no words with the identifier's APPLY_FOR_NUM
    /// part.
    /// </summary>
    public const string VIEW_GUILD_APPLY_FOR_NUM_TIPS = "view_guild_check_member_tips";

    ///好友相关
    public const string COMMAND_FRIEND = "COMMAND_FRIEND";

    public const string COMMAND_CLOSE_FRIEND = "COMMAND_CLOSE_FRIEND";

    /// <summary>
    /// The friend keys through the delete response use their identifier text as the value.
    /// </summary>
    public const string VIEW_FRIEND_OPERATION_TYPE_DEL = "VIEW_FRIEND_OPERATION_TYPE_DEL";

    public const string VIEW_FRIEND_INVITE_INIT = "VIEW_FRIEND_INVITE_INIT";

    public const string COMMAND_FRIEND_ADD = "COMMAND_FRIEND_ADD";
    public const string COMMAND_CLOSE_FRIEND_ADD = "COMMAND_CLOSE_FRIEND_ADD";
    public const string VIEW_FRIEND_INIT_ADD = "VIEW_FRIEND_INIT_ADD";
    public const string VIEW_FRIEND_ADD_SEND_ADD = "VIEW_FRIEND_ADD_SEND_ADD";
    /// <summary>
    /// The add group pairs send-add and send-search with matching _RES keys, four values in total.
    /// </summary>
    public const string VIEW_FRIEND_ADD_SEND_ADD_RES = "VIEW_FRIEND_ADD_SEND_ADD_RES";
    public const string VIEW_FRIEND_ADD_SEND_SEARCH = "VIEW_FRIEND_ADD_SEND_SEARCH";
    public const string VIEW_FRIEND_ADD_SEND_SEARCH_RES = "VIEW_FRIEND_ADD_SEND_SEARCH_RES";

    public const string COMMAND_FRIEND_REQ = "COMMAND_FRIEND_REQ";
    public const string COMMAND_CLOSE_FRIEND_REQ = "COMMAND_CLOSE_FRIEND_REQ";
    public const string VIEW_FRIEND_INIT_REQ = "VIEW_FRIEND_INIT_REQ";
    public const string VIEW_FRIEND_REQ_SEND_REQ = "VIEW_FRIEND_REQ_SEND_REQ";
    public const string VIEW_FRIEND_REQ_SEND_REQ_RES = "VIEW_FRIEND_REQ_SEND_REQ_RES";

    public const string VIEW_FRIEND_DEL_SELECT = "VIEW_FRIEND_DEL_SELECT";
    public const string VIEW_FRIEND_DEL_SEND_DEL = "VIEW_FRIEND_DEL_SEND_DEL";
    /// <summary>
    /// The delete flow is select, then send, then response: three distinct values.
    /// </summary>
    public const string VIEW_FRIEND_DEL_SEND_DEL_RES = "VIEW_FRIEND_DEL_SEND_DEL_RES";

    ///任务
    public const string COMMAND_TASK = "view_task";
    /// <summary>
    /// The task close value is "view_close_task", and the open key above has "view_task". Neither
    /// uses "command_".
    /// </summary>
    public const string COMMAND_CLOSE_TASK = "view_close_task";
    public const string VIEW_TASK_SET_DATA = "view_task_set_data";
    public const string VIEW_TASK_ACHIEVEMENT_UPDATE = "view_task_achievement_update";
    public const string VIEW_TASK_TAB_DAILY_TASK = "view_task_tab_daily_task";
    public const string VIEW_TASK_SEND_INFO_UPDATE = "view_task_send_info_update";
    /// <summary>
    /// The value is "view_task_show_task_effect", without the "complete" the identifier has.
    /// </summary>
    public const string VIEW_TASK_SHOW_TASK_COMPLETE_EFFECT = "view_task_show_task_effect";
    public const string VIEW_TASK_TAB_ACHIEVEMENT = "view_task_tab_achievement";
    public const string VIEW_TASK_REWARD_DAILY_TASK = "view_task_reward_daily_task";
    public const string VIEW_TASK_UPDATE_CUR_VIEW = "view_task_update_cur_view";
    public const string VIEW_TASK_UPDATE_ACTIVITY_BOX = "view_task_update_activity_box";
    public const string VIEW_TASK_PREVIEW_BOX_REWARD = "view_task_preview_box_reward";
    public const string VIEW_TASK_OPEN_ACTIVITY_REWARD = "view_task_open_activity_reward";
    /// <summary>
    /// The achievement reward key lacks the TASK_ prefix in both identifier and value, though it
    /// belongs to the task group.
    /// </summary>
    public const string VIEW_ACHIEVEMENT_REWARD = "view_achievement_reward";

    ///选区

    public const string COMMAND_SELECT_ZONE = "command_select_zone";

    public const string COMMAND_CLOSE_SELECT_ZONE = "command_close_select_zone";

    /// <summary>
    /// The value ends "zone_init", without the "_data" the identifier has.
    /// </summary>
    public const string VIEW_SELECT_ZONE_INIT_DATA = "view_select_zone_init";

    public const string VIEW_SELECT_ZONE_CLICK_ZONE = "view_select_zone_click_zone";

    ///匹配

    public const string COMMAND_MATCHING = "command_matching";

    /// <summary>
    /// Here the identifier puts CLOSE last (COMMAND_MATCHING_CLOSE), and the value follows that
    /// order. Other groups use COMMAND_CLOSE_.
    /// </summary>
    public const string COMMAND_MATCHING_CLOSE = "command_matching_close";

    public const string VIEW_MATCHING_INIT_DATA = "view_matching_init_data";

    public const string VIEW_MATCHING_UPDATE_PLAYER_NUM = "view_matching_update_player_num";

    public const string VIEW_MATCHING_ON_LEAVE = "view_matching_on_leave";
    /// <summary>
    /// The leave-success value ends "leave_ok". It is a separate key from the plain leave key
    /// above.
    /// </summary>
    public const string VIEW_MATCHING_ON_LEAVE_SUCCESS = "view_matching_on_leave_ok";

    ///聊天

    public const string COMMAND_CHAT = "command_chat";

    /// <summary>
    /// The chat group has one command, COMMAND_CHAT, and no COMMAND_CLOSE_ key. VIEW_CHAT is a
    /// separate value.
    /// </summary>
    public const string VIEW_CHAT = "view_chat";

    /// <summary>
    /// The value contains an upper-case "I" ("view_chat_init_vIew"), so a lower-case comparison
    /// does not match it.
    /// </summary>
    public const string VIEW_CHAT_INIT_VIEW = "view_chat_init_vIew";

    public const string VIEW_CHAT_SEND_PUBLIC_MSG_REQ = "view_chat_send_public_msg_req";

    public const string VIEW_CHAT_SEND_GUILD_MSG_REQ = "view_chat_send_guild_msg_req";

    /// <summary>
    /// The identifier ends REQ, but the value is "view_chat_send_guild_msg_res", distinct from the
    /// guild request value above.
    /// </summary>
    public const string VIEW_CHAT_SEND_MSG_REQ = "view_chat_send_guild_msg_res";
    public const string VIEW_CHAT_NOTICE_MESSAGE = "view_chat_notice_message";
    public const string VIEW_CHAT_PUBLIC_TOG = "view_chat_public_tog";
    /// <summary>
    /// The public and guild toggle keys switch between the two channels that the send keys above
    /// target.
    /// </summary>
    public const string VIEW_CHAT_GUILD_TOG = "view_chat_guild_tog";

    ///破产

    public const string COMMAND_BANKRUPTCY = "command_bankruptcy";

    /// <summary>
    /// The bankruptcy screen and the bankruptcy-aid screen below each have their own open, close
    /// and init keys.
    /// </summary>
    public const string COMMAND_CLOSE_BANKRUPTCY = "command_close_bankruptcy";

    public const string VIEW_BANKRUPTCY_INIT = "view_bankruptcy_init";

    ///获取破产补助
    public const string COMMAND_BANKRUPTCY_AID = "command_bankruptcy_aid";

    public const string COMMAND_CLOSE_BANKRUPTCY_AID = "command_close_bankruptcy_aid";

    public const string VIEW_BANKRUPTCY_AID_INIT = "view_bankruptcy_aid_init";

    ///描述：扑克相关
    public const string VIEW_POKER = "view_poker";

    /// 等待自己开始游戏
    public const string COMMAND_WAITING = "command_waiting";

    public const string COMMAND_CLOSE_WAITING = "command_close_waiting";

    /// <summary>
    /// The waiting group follows the same open/close/notice shape as other screens.
    /// </summary>
    public const string VIEW_WAITING_NOTI = "view_waiting_noti";

    #region Loading Game


    //加载提示界面
    public const string UI_LOADING_VIEW = "loading_view";

    /// <summary>
    /// The loading open value is "loading_view" and the close value is "ui_loading_close". The pair
    /// does not share a prefix.
    /// </summary>
    public const string UI_LOADING_CLOSE = "ui_loading_close";

    public const string UPDATE_MESSAGE = "view_update_message";

    public const string UPDATE_EXTRACT = "view_update_extract";
    /// <summary>
    /// The extract, download and progress keys share the "view_update_" prefix with the message key
    /// above.
    /// </summary>
    public const string UPDATE_DOWNLOAD = "view_update_download";

    public const string UPDATE_PROGRESS = "view_update_progress";

    /// <summary>
    /// The value is spelled "loaing", matching neither "loading" nor the identifier name.
    /// </summary>
    public const string CONFIG_PROGRESS = "view_config_loaing_progress";

    public const string LOADING_DO_LOGIN = "view_loading_do_login";
    /// <summary>
    /// The identifier says LOAD_TO_LEVEL but the value is "view_loading_do_hall".
    /// </summary>
    public const string LOADING_LOAD_TO_LEVEL = "view_loading_do_hall";

    /// <summary>
    /// The identifier is spelled LOAIDNG and mentions LOGO, but the value is "view_loading_end".
    /// </summary>
    public const string LOAIDNG_LOGO_END = "view_loading_end";


    //设置
    public const string COMMAND_SETTING = "command_setting";

    /// <summary>
    /// The settings keys sit inside the Loading Game region, as do the record, history and
    /// auto-play keys after them.
    /// </summary>
    public const string COMMAND_CLOSE_SETTING = "command_close_setting";

    public const string VIEW_SETTING_INIT_VIEW = "view_setting_init_view";

    public const string VIEW_SETTING_CODE_REDEEM = "view_setting_code_redeem";

    public const string VIEW_SETTING_BIND_NET_USER = "view_setting_bind_net_user";

    public const string VIEW_SETTING_OPEN_MUSIC = "view_setting_open_music";

    public const string VIEW_SETTING_OPEN_EFFECT = "view_setting_open_effect";

    public const string VIEW_SETTING_BIND_OR_LOGIN = "view_setting_bind_or_login";

    /// <summary>
    /// The identifier ends USET but the value ends "touch_user".
    /// </summary>
    public const string VIEW_SETTING_INIT_TOUCH_USET = "view_setting_init_touch_user";

    public const string VIEW_SETTING_STOP_BG_MUSIC = "view_setting_stop_bg_music";

    public const string VIEW_SETTING_STOP_EFFECT = "view_setting_stop_effect";

    //记录
    public const string COMMAND_FUNC_RECORD = "command_func_record";

    /// <summary>
    /// The record close key places CLOSE after FUNC in both identifier and value.
    /// </summary>
    public const string COMMAND_FUNC_CLOSE_RECORD = "command_func_close_record";

    public const string VIEW_FUNC_RECORD_INIT = "view_func_record_init";

    public const string VIEW_FUNC_PLAY_CARDS = "view_func_play_cards";

    //历史
    public const string COMMAND_FUNC_HISTORY = "command_func_history";

    /// <summary>
    /// The value ends "hostory", though the open key and init key use "history".
    /// </summary>
    public const string COMMAND_FUNC_CLOSE_HISTORY = "command_func_close_hostory";

    public const string VIEW_FUNC_HISTORY_INIT = "view_func_history_init";

    //自动
    public const string COMMAND_FUNC_AUTO_PLAY = "command_func_auto_play";

    public const string COMMAND_FUNC_CLOSE_AUTO_PLAY = "command_func_close_auto_play";

    /// <summary>
    /// The auto-play group has the same open, close and init shape as the record and history groups
    /// above.
    /// </summary>
    public const string VIEW_FUNC_AUTO_PLAY_INIT = "view_func_auto_play_init";

    //手牌
    public const string VIEW_FUNC_HANDS_CARDS_TRANSFORM = "view_func_hands_cards_transform";




    #endregion






}

using System.Collections.Generic;
using System.Linq;

public class SocketConst {

    ////////////////////
    ///
    /// C2S: client → server
    /// S2C: server → client
    /// 
    ////////////////////

    // Server →
    public const string ANNOUNCEMEN = "announcement_s";
    public const string NOTIFICATION = "notification_s";

    // Config
    public const string USER_EXCHANGE_TOKEN = "userExchangeToken";    // User Exchange With Token
    public const string CONFIG_GET = "configGet";       // Get Config

    // User
    public const string USER_LOGIN = "userLogin";       // User Login
    public const string USER_GET = "userGet";           // Get User Info
    public const string USER_UPDATE_AVATAR = "userUpdateAvatar";    // Update User Avatar
    public const string USER_UPDATE_TITLE = "userUpdateTitle";      // Update User Title
    public const string USER_UPDATE_COUNTRY = "userUpdateCountry";  // Update User Country
    public const string USER_COLLECT_MONTH_CARD = "userCollectMonthCard";   // Collect Month Card
    public const string USER_ENTER_INVITE_CODE = "userEnterInviteCode";     // Enter Friend Invite Code
    public const string USER_PROFILE = "userProfile";                       // query player profile
    public const string USER_IMPORTANT_INFO = "userImportantInfo";          // query player important info
    public const string USER_VIP_GIFT_COLLECT = "userVipGiftCollect";       // Collect VIP gift
    public const string USER_BANKRUPTCY_AID = "userBankruptcyAid";       // Claim bankruptcy aid

    public const string USER_UPDATE_USE_HIGH_LEVEL_AI_AUTO = "userUpdateUseHighLevelAiAuto";

    public const string USER_KICKED = "userKicked_s";               // User was kick from login

    // Code Redeem
    public const string CODE_REDEEM = "codeRedeem";     // Redeem a code

    // Mail
    public const string MAIL_LIST = "mailList";         // List Mail
    public const string MAIL_OPEN = "mailOpen";         // Open Mail
    public const string MAIL_GET_ATTACHMENT = "mailGetAttachment";          // Get Mail Attachment

    // Friend
    public const string FRIEND_INFO = "friendInfo";         // Query Friend Info
    public const string FRIEND_SEARCH = "friendSearch";     // Search a friend
    public const string FRIEND_DELETE = "friendDelete";     // Delete a friend
    public const string FRIEND_RECOMMEND = "friendRecommend";   // Recommend friend
    public const string FRIEND_INVITE = "friendInvite";     // Invite a user to be friend
    public const string FRIEND_RESPOND_REQUEST = "friendRespondRequest";    // Response frind request

    // Item
    public const string ITEM_LIST = "itemList";             // List Item
    public const string ITEM_SELL = "itemSell";             // Sell an item
    public const string ITEM_USE = "itemUse";               // Use an item

    // Sticker
    public const string STICKER_INFO = "stickerInfo";             // Query sticker view
    public const string STICKER_UPGRADE = "stickerUpgrade";       // Upgrade a sticker
    public const string STICKER_SET = "stickerSet";               // Set used sticker
    public const string STICKER_SPEED_UP_UPGRADE = "stickerSpeedUpUpgrade";     // Speed up upgrade sticker
    public const string STICKER_DRAW = "stickerDraw";           // Draw stickers

    // Sign in
    public const string SIGN_IN_INFO = "signInInfo";         // Query sign-in UI info
    public const string SIGN_IN_SIGN_IN = "signInSignIn";    // Client claim a sign in

    // Guild
    public const string GUILD_USER_INFO = "guildUserInfo";              // Get user relate guild info
    public const string GUILD_CREATE = "guildCreate";                   // Create a guild
    public const string GUILD_INFO = "guildInfo";                       // Get guild info
    public const string GUILD_MEMBERS = "guildMembers";                 // Get guild member list
    public const string GUILD_RECOMMEND = "guildSearchByCountry";       // Recommend guild
    public const string GUILD_SEARCH_BY_NAME = "guildSearchByName";     // Search a guild
    public const string GUILD_REQUEST = "guildRequest";                 // Send a join guild request
    public const string GUILD_LIST_REQUESTS = "guildListRequests";      // List all guild join request, only guild leader/deputy can handle this
    public const string GUILD_ANSWER_REQUEST = "guildAnswerRequest";    // In response to a guild join request, only guild leader/deputy can handle this
    public const string GUILD_HISTORY = "guildHistory";                 // List guild's join and kick history
    public const string GUILD_UPDATE_COUNTRY = "guildUpdateCountry";    // Update guild country flag
    public const string GUILD_UPDARE_INTRODUCTION = "guildUpdateIntroduction";  // Update guild introduction
    public const string GUILD_KICK = "guildKick";                       // Kick a member from guild
    public const string GUILD_LEAVE = "guildLeave";                     // Leave from guild
    public const string GUILD_CHANGE_ROLE = "guildChangeRole";          // Change a member's role in guild
    public const string GUILD_DISMISS = "guildDismiss";                 // Dismiss the guild
    public const string GUILD_CONTRIBUTE = "guildContribute";           // Contribute guild coin
    public const string GUILD_EXCHANGE_REWARD = "guildExchangeReward";  // Exchange guild reward using contribution points
    public const string GUILD_UPGRADE = "guildUpgrade";                 // Upgrade guild level

    // Rank
    public const string RANK_LIST = "rankList";             // List rank

    // Login Reward
    public const string LOGIN_REWARD_INFO = "loginRewardInfo"; // Query login reward info
    public const string LOGIN_REWARD_REWARD = "loginRewardReward";  // Collect login reward

    // Online Reward
    public const string ONLINE_REWARD_INFO = "onlineRewardInfo"; // Query online reward info
    public const string ONLINE_REWARD_REWARD = "onlineRewardReward";  // Collect online reward

    // Task
    public const string TASK_INFO = "missionInfo";         // Get task info
    public const string TASK_COMPLETE = "missionComplete";  // Claim task complete
    public const string TASK_REWARD = "missionReward";      // Collect task reward

    // Achievement
    public const string ACHIEVEMENT_INFO = "achievementInfo";         // Get achievement info
    public const string ACHIEVEMENT_REWARD = "achievementReward";     // Collect achievement reward

    // Activity
	public const string ACTIVITY_INFO = "eventInfo";          // Query a activity's summary info which status is on
	public const string ACTIVITY_DETAIL_INFO = "eventDetail";         // Query activity detail info

    // Store
    public const string STORE_BUY = "storeBuy";                 // Buy products
    public const string STORE_INFO = "storeInfo";               // Query store info

    // Purchase
    public const string PURCHASE_GET = "purchaseGet";           // List all customs commodity 
    public const string PURCHASE_START = "purchaseStart";       // Start a custom commodity
    public const string PURCHASE_COMPLETE = "purchaseComplete"; // Complete custom commodity

    /////////////////////////
    ///
    /// socket events
    /// 
    /////////////////////////

    public const string CONNECT_SUCCESS = "connect_success";
    public const string CONNECT_FAILED = "connect_failed";
    public const string CONNECT_BREAK_OFF = "connect_break_off";

    // common command
    public const string C2S_HEART_BEAT = "ping";
    public const string S2C_HEART_BEAT = "pong";

    // ------------------------------------- 登录 相关
    public const string C2S_LOGIN = "user_login_request";
    public const string S2C_LOGIN = "user_login_respond";


    // ------------------------------------- 大厅 相关
    public const string C2S_LOBBY_USER_LOGIN = "userLogin";   // break off reconnect invoke login socket
    public const string C2S_LOBBY_QUEUE = "queue";         // request queue
    public const string S2C_LOBBY_QUEUE_UPDATE = "queueUpdate_s";       // queue update info
    public const string C2S_LOBBY_QUEUE_EXIT = "queueExit";         // exit queue

    public const string S2C_LOBBY_ASSIGN_ROOM = "queueComplete_s";        // server assign player to room


    // ------------------------------------- 游戏 相关
    public const string C2S_STATUE = "playerStatus";     // reconnect resume game ui
    public const string C2S_JOIN = "playerJoin";  // player enter the room
    public const string C2S_MOVE = "playerMove";  // player move

    public const string S2C_START = "start_s";   // start game

    public const string S2C_REQ_MOVE = "requestMove_s";       // need current player move. your turn
    public const string S2C_MOVED = "moved_s";           // player move. someone move
    public const string S2C_ALL_MOVED = "allMoved_s";       // player move. settlement result


    public const string C2S_SEND_STICKER = "playerSendSticker";  //  send sticker
    public const string S2C_SEND_STICKER = "sendSticker_s";  //  new sticker has been sent 


    public const string C2S_SEND_GIFT = "playerSendGift";  //  send gift
    public const string S2C_SNEG_GIFT = "sendGift_s";  //  new gift has been sent 

    public const string C2S_USE_highLevelAiTips = "c_use_highLevelAiTips";
    public const string S2C_USE_highLevelAiTips = "s_use_highLevelAiTips";



    // ------------------------------------- 聊天 相关
    public const string CHAT_USER_LOGIN = "userLogin";     // login
    public const string CHAT_SEND_MESSAGE = "sendMessage";   // send message
    public const string CHAT_NEW_MESSAGE = "newMessage_s";    // push message from other players
}

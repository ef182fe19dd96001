// Plain stand-in for the game's servers: the profile area's state. The countries a player may pick,
// the gift codes and which of them are redeemed, and the dev accounts LoginScene lists with their profiles.
using System.Collections.Generic;

namespace StubServer
{
    public partial class ServerState
    {
        /// <summary>Country codes userUpdateCountry accepts (the client's country table).</summary>
        public List<string> Countries = new List<string> { "TW", "HK", "US" };

        /// <summary>Gift codes (codeRedeem) and what each gives; each code is good once.</summary>
        public Dictionary<string, List<Reward>> Codes = new Dictionary<string, List<Reward>>
        {
            { "WELCOME", new List<Reward> { new Reward { type = "currency", typeId = CoinId, quantity = 2000 } } },
            { "GEMS10", new List<Reward> { new Reward { type = "currency", typeId = 2, quantity = 10 } } },
        };
        public HashSet<string> RedeemedCodes = new HashSet<string>();

        /// <summary>The profile of each account with an access token, by uid; userExchangeToken makes
        /// the one it logs in the Player.</summary>
        public Dictionary<int, Player> Players = new Dictionary<int, Player>();

        /// <summary>user_get_accounts: uid, session token and SDK access token (null: not usable).</summary>
        public List<Account> Accounts = new List<Account>
        {
            new Account { uid = "382052", token = "tok-382052", access_token = "YOUR_ACCESS_TOKEN_HERE" },
            new Account { uid = "100002", token = "tok-100002", access_token = "access-100002" },
            new Account { uid = "100003", token = "tok-100003", access_token = null },
        };

        /// <summary>Redeems a gift code once: gives its rewards to the player and returns them.</summary>
        public List<Reward> RedeemCode(string code)
        {
            List<Reward> rewards;
            if (code == null || !Codes.TryGetValue(code, out rewards))
            {
                throw new ServerError("INVALID_CODE", "No such code.");
            }
            if (!RedeemedCodes.Add(code))
            {
                throw new ServerError("CODE_ALREADY_REDEEMED", "The code is already redeemed.");
            }
            return Grant(rewards);
        }
    }

    /// <summary>AccountsVo.</summary>
    public class Account
    {
        public string uid, token, access_token;
    }
}

// Plain stand-in for the game's servers: the profile and settings actions on the lobby socket (the
// high-level AI switch, avatar, title, country, gift codes). userGet is in HandlersHall.cs, the rename
// card's itemUse in HandlersShop.cs.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        partial void RegisterProfile()
        {
            // {use: 0|1}; switching on needs high-level AI games left.
            On(Role.Lobby, "userUpdateUseHighLevelAiAuto", (s, req) =>
            {
                bool use = Int(req, "use") == 1;
                if (use && S.Player.buff.highLevelAiAuto <= 0)
                {
                    throw new ServerError("NOT_ENOUGH_ITEM", "No high-level AI games left.");
                }
                S.Player.useHighLevelAiAuto = use;
                return new { };
            });

            // {avatar}: one of the config's avatar_list.
            On(Role.Lobby, "userUpdateAvatar", (s, req) =>
            {
                int avatar = Int(req, "avatar");
                JToken list = S.Cfg("User", "avatar_list");
                if (list == null || !list.Children<JProperty>().Any(p => (int?)p.Value["id"] == avatar))
                {
                    throw new ServerError("INVALID_PARAMS", "No such avatar.");
                }
                S.Player.avatar = avatar;
                return new { };
            });

            // {title}: one the player holds.
            On(Role.Lobby, "userUpdateTitle", (s, req) =>
            {
                int title = Int(req, "title");
                if (!S.Player.availableTitle.Any(t => t.title == title))
                {
                    throw new ServerError("INVALID_PARAMS", "The title is not yours.");
                }
                S.Player.title = title;
                return new { };
            });

            // {country}: a known country code.
            On(Role.Lobby, "userUpdateCountry", (s, req) =>
            {
                string country = Str(req, "country");
                if (!S.Countries.Contains(country))
                {
                    throw new ServerError("INVALID_PARAMS", "No such country.");
                }
                S.Player.country = country;
                return new { };
            });

            // {code} -> r:[Rw].
            On(Role.Lobby, "codeRedeem", (s, req) => R(S.RedeemCode(Str(req, "code"))));
        }
    }
}

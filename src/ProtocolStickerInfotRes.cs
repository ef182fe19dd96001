/*
 * Requests "stickerInfo" with no payload and passes the whole parsed StickerInfoRes to
 * StickerProxy.SetStickers when both the response and the proxy exist.
 */
using Newtonsoft.Json;

public class ProtocolStickerInfotRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "stickerInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        StickerInfoRes response = JsonConvert.DeserializeObject<StickerInfoRes>(payload);
        StickerProxy proxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        if (proxy != null && response != null)
        {
            proxy.SetStickers(response);
        }
    }
}

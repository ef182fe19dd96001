/*
 * Login request carrying a type and value pair plus time zone offset, locale, device id, store and
 * version.
 */
using UnityEngine;

public class GameLoginReq
{
    public GameLoginReq() { }
    public string type { get; set; }
    public string value { get; set; }
    public int timeZoneOffset { get; set; }
    public string locale { get; set; }
    public string deviceId { get; set; }
    public string store { get; set; }
    public string version { get; set; }

}

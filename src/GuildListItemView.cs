/*
 * MonoBehaviour that stores a single GuildInfoProfile, read and written through Info.
 */
using UnityEngine;
using UnityEngine.UI;
public class GuildListItemView : MonoBehaviour {

    GuildInfoProfile m_info;

    public GuildInfoProfile Info
    {
        set{m_info = value;}
        get{return m_info;}
    }

    public void SetData()
    {
        
    }
}

/*
 * Plain records for localized daily task text and activity box text: an id or activity value, icon
 * names, and a name and description in three languages.
 */
using System;

public class MissionLocalVo
{
    public String id { get; set; }
    public String icon { get; set; }
    public String name_cn { get; set; }
    public String name_tw { get; set; }
    public String name_en { get; set; }
    public String desc_cn { get; set; }
    public String desc_tw { get; set; }
    public String desc_en { get; set; }
}

public class MissionActivityBoxLocalVo
{
    public String activity { get; set; }
    /// <summary>
    /// Activity boxes carry two icons, one for the closed box and one for the opened box.
    /// </summary>
    public String icon_un { get; set; }
    public String icon_open { get; set; }
    public String name_cn { get; set; }
    public String name_tw { get; set; }
    public String name_en { get; set; }
    public String desc_cn { get; set; }
    public String desc_tw { get; set; }
    public String desc_en { get; set; }
}

/*
 * The atlas manager that MgrHelper.AtlasMgr names. Sprites are loaded through PathUtil, so it
 * holds nothing of its own.
 */
public class AtlasManager : Manager
{
}

/*
 * Scene changes. The UI root outlives scenes, so the pages of the old scene are destroyed with it
 * and load again when next shown.
 */
using UnityEngine.SceneManagement;

public class SceneUtil
{
    public static void ReplaceScene(string name)
    {
        UIView.DestroyAll();
        SceneManager.LoadScene(name);
    }
}

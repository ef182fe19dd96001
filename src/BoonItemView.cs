using UnityEngine;

public class BoonItemView : MonoBehaviour
{
    public bool MonthCardActive = false;

    // Use this for initialization
    private void Start()
    {
    }
}

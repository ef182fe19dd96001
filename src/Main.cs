using UnityEngine;

public class Main : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        AppFacade facade = AppFacade.Instance as AppFacade;
        facade.StartUp();
    }
}

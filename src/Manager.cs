/*
 * Base of the managers that AppFacade keeps on its manager object. It gives each manager the
 * coroutines and frame calls of a MonoBehaviour and a way to reach the other managers it works
 * with, looked up by name on every access.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    protected ResourceManager ResManager
    {
        get
        {
            return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
        }
    }

    protected ThreadManager ThreadManager
    {
        get
        {
            return AppFacade.Instance.GetManager<ThreadManager>("ThreadManager");
        }
    }
}

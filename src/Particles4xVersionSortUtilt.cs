using UnityEngine;
using UnityEngine.UI;
public class Particles4xVersionSortUtilt : MonoBehaviour
{
    /// <summary>
    /// 默认排序层名称
    /// </summary>
    public string m_LayerName = "UI";
    // Use this for initialization
    void Start()
    {
        int order = GetRootOrder(this.transform);

        //从自己的层级开始往下遍历，将符合Order的对象归层到Canvas的同一层上
        InitLayerOrder(this.transform, order);
    }

    /// <summary>
    /// 初始化节点上所有特效的Layer 和Order
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="order"></param>
    void InitLayerOrder(Transform trans, int order)
    {
        int childCount = trans.childCount;
        Component[] nodeParticles = trans.GetComponents(typeof(Component));
        foreach (Component n in nodeParticles)
        {
            Renderer particles = n.GetComponent<Renderer>();

            if (particles)
            {
                particles.sortingLayerName = m_LayerName;
                particles.sortingOrder = order;
            }
        }

        for (int x = 0; x < childCount; x++)
        {
            Transform n = trans.GetChild(x);
            InitLayerOrder(n, order);
        }
    }

    /// <summary>
    /// 遍历查找所属Canvas的order
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    int GetRootOrder(Transform trans)
    {
        Transform parent = trans.parent;
        if (parent != null)
        {
            Canvas par = parent.GetComponent<Canvas>();
            if (par)
            {
                return par.sortingOrder;
            }
            else
            {
                return GetRootOrder(parent);
            }
        }
        return 0;
    }
}

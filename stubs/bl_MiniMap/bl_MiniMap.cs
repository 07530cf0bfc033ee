// Stand-in for the bl_MiniMap package: the map follows its target over the ground.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;

    void LateUpdate()
    {
        if (m_Target)
            transform.position = new Vector3(m_Target.transform.position.x, transform.position.y, m_Target.transform.position.z);
    }
}

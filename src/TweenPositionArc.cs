using UnityEngine;
using System.Collections;

/// <summary>
/// Moves this object along an arc from one transform to another. It slerps around a randomly
/// shifted midpoint, and once it reaches the target it destroys itself after 0.2 seconds.
/// </summary>
public class TweenPositionArc : MonoBehaviour {
    public Transform from;
    public Transform to;
    float m_CenterOffsetY;
    float m_CenterOffsetX;
    float m_Elapsed;
    public bool isYes;

    void Start() {
        // The random shift of the centre makes each instance curve differently.
        m_CenterOffsetY = UnityEngine.Random.Range(-5f, 5f);
        m_CenterOffsetX = UnityEngine.Random.Range(0f, 1f);
        isYes = true;
    }

    // Update is called once per frame
    void Update() {
        if (isYes == true) {
            m_Elapsed += Time.deltaTime;
            //　圆心
            Vector3 p = (from.position + to.position) * 0.5f; //p:圆心的位置
            p -= new Vector3(m_CenterOffsetX, m_CenterOffsetY, 0); //p:一个随机中心
            //　起点和终点与中心的向量
            Vector3 p1 = from.position - p;
            Vector3 p2 = to.position - p;
            //　球面插值
            transform.position = Vector3.Slerp(p1, p2, m_Elapsed);
            //　加上中心点
            transform.position += p;
            if (transform.position == to.position) {
                StartCoroutine(Destroy());
            }
        }
    }
    IEnumerator Destroy() {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}

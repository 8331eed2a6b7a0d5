/*
 * Plain holder: the constructor copies its four Vector2 arguments into public fields, which stay
 * writable.
 */
using UnityEngine;

//三阶贝塞尔曲线的四个控制点
public class Bezier {
    public Vector2 p0;
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;

    public Bezier(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3) {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        this.p3 = p3;
    }
}

/*
 * Animates a line being drawn from a start point to an end point by revealing one precomputed
 * waypoint per frame on the attached LineRenderer. StartMove fills the waypoint list and resets
 * state, and Update then reveals points after an optional delay. The onStart callback fires before
 * the first point and onFinished fires after the last. Once finished, the optional effect object
 * is shown at the end point and this object is deactivated half a second later.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LineFlashMove : MonoBehaviour {
    private Vector2 m_StartPos;
    private Vector2 m_EndPos;

    private bool m_Running;

    private Bezier bezier;

    public Action onFinished;
    public Action onUpdate;
    public Action onStart;

    private static readonly float BASE_LENGTH = 10.0f;

    public GameObject effect;

    private float Speed { get; set; }
    private float delay;
    private bool started;

    public Vector2 StarPos {
        get { return m_StartPos; }
        set {
            // Endpoints are frozen while a move runs, so the waypoints computed in StartMove stay
            // consistent with them.
            if (m_Running == false)
                m_StartPos = value;
        }
    }

    public Vector2 EndPos {
        get { return m_EndPos; }
        set {
            if (m_Running == false)
                m_EndPos = value;
        }
    }

    private int current;
    private LineRenderer lineRenderer;
    private List<Vector2> wayPoints;

    public bool Running {
        get { return m_Running; }
    }

    void Awake() {
        Speed = 0.015f;
        wayPoints = new List<Vector2>();

        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingOrder = 50;
        m_Running = false;
        started = false;
    }

    public void StartMove(float delay = 0) {
        current = 0;
        this.delay = delay;
        wayPoints.Clear();
        m_Running = true;
        started = false;
        bezier = new Bezier(m_StartPos, m_StartPos, m_StartPos, m_EndPos);
        var lineOffset = m_EndPos - m_StartPos;
        // The spacing is in normalized 0..1 units, shrinking as the distance grows so point
        // density per world unit stays fixed. For a distance of 100, step is 10/100*0.015 =
        // 0.0015, giving about 667 points plus the end point. A zero distance makes step infinite,
        // so only the start and end points are added.
        var step = BASE_LENGTH / Vector2.Distance(m_StartPos, m_EndPos);
        step *= Speed;

        for (float i = 0; i < 1f; i += step) {
            wayPoints.Add(m_StartPos + lineOffset * i);
        }

        wayPoints.Add(m_EndPos);

        lineRenderer.positionCount = 0;
    }

    void Update() {
        // The delay is counted down at the end of Update, so drawing begins on the first frame
        // after it reaches zero or below.
        if (m_Running && delay <= 0) {
            if (!started && onStart != null) {
                started = true;
                onStart();
            }

            // Each frame grows the line by one vertex and post-increments current, so the whole
            // line takes one frame per waypoint.
            if (current < wayPoints.Count) {
                lineRenderer.positionCount = current + 1;
                lineRenderer.SetPosition(current, wayPoints[current++]);
            } else {
                m_Running = false;
                if (onFinished != null) {
                    onFinished();
                }

                if (effect != null) {
                    effect.SetActive(true);
                    effect.transform.position = EndPos;
                    // SetInActive is invoked by name, so renaming it breaks this delayed call.
                    Invoke("SetInActive", 0.5f);
                }
            }
        }

        if(delay>0) {
            delay -= Time.deltaTime;
        }
    }

    void SetInActive() {
        gameObject.SetActive(false);
    }
}

/*
 * Floating text that rises and fades, then destroys itself. Game.CreateEffect sets text, position,
 * ColorEffect and TimeWite on the new instance before Start caches the mesh and its starting
 * position. Update counts TimeWite down as a delay. Once the delay has passed, alpha falls as 1 -
 * GetHitEffect, and the object is removed when alpha goes below zero.
 */
using UnityEngine;

public class Effect : MonoBehaviour {

    public float TimeWite;
    public float YEffect;
    public float ColorEffect;
    public Color color;
    public Color color2;

    private Vector3 PointPosition;
    private float GetHitEffect;

    private tk2dTextMesh txt2d;
    public string text;
	void Start () {
        txt2d = gameObject.GetComponent<tk2dTextMesh>();
        PointPosition = txt2d.gameObject.transform.position;
        txt2d.color = new Color(color.r, color.g, color.b, 1 - ((GetHitEffect-50) / 7));
        txt2d.text = text;
        txt2d.Commit();
	}
	void Update () {

	    TimeWite -= Time.deltaTime;
	    if (TimeWite < 0)
	    {
            // With ColorEffect 1, the fade lasts about one second after the delay.
            GetHitEffect += Time.deltaTime * ColorEffect;
	    }
        
        txt2d.color = new Color(color.r, color.g, color.b, 1 - GetHitEffect);
        txt2d.color2 = new Color(color2.r, color2.g, color2.b, 1 - GetHitEffect);
        txt2d.Commit();
        // The rise is YEffect * (1 - TimeWite). With TimeWite 0.5 it starts at half of YEffect and
        // keeps climbing as TimeWite goes negative. Depth stays at -3.
        txt2d.gameObject.transform.position = new Vector3(PointPosition.x, PointPosition.y + (YEffect * (1f - TimeWite)), -3);
        if (1 - (GetHitEffect) < 0)
        {
            Destroy(txt2d);
            Destroy(this.gameObject);
        }
	}
}

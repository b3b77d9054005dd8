/*
 * Positions this UI element once at startup, either 50 units below a chosen object or at a point
 * scaled from half its parent's RectTransform size.
 */
using UnityEngine;

public class UIPosition : MonoBehaviour {

    public float xScale;
    public float yScale;
    public bool child;
    public GameObject parent;


    void Start()
    {
        // Child mode ignores both scales; otherwise a parent sized 800x600 with scales 1 and 0.5
        // yields (400, 150).
        if (child)
            GetComponent<RectTransform>().transform.position = new Vector3(parent.transform.position.x, parent.transform.position.y - 50, 0);
        else
            GetComponent<RectTransform>().transform.position = new Vector3(transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.x / 2 * xScale, transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 * yScale, 0);
    }
}

/*
 * Slides a UI panel between its anchored origin and x = -272, toggled by the Space key.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    private RectTransform rt;
    public float ease_factor = 0.1f;
    private bool hidden = false;
    
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        ProcessControls();

        var targetPos = Vector2.zero;
        if(hidden) targetPos = new Vector2(-272, 0);
        // Each frame it covers ease_factor of the remaining gap, so at 0.1, starting from 0, the
        // first step reaches -27.2.
        rt.anchoredPosition += (targetPos - rt.anchoredPosition) * ease_factor;
    }

    private void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}

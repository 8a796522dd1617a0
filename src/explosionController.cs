using UnityEngine;

/// <summary>
/// Removes an explosion effect after lastTime seconds, 1 second by default.
/// </summary>
public class explosionController : MonoBehaviour
{
    public float lastTime = 1f;
    private float duration = 0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        duration += Time.deltaTime;
        if(duration >= lastTime)
        {
            Destroy(gameObject);
        }
    }
}

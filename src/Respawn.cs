using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Space restarts from scene index 0.
/// </summary>
public class Respawn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(0);
        }
    }
}

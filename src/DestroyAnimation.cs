using UnityEngine;

public class DestroyAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Deactivates instead of destroying, so the object can be re-enabled later.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}

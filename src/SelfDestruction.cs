using UnityEngine;

public class SelfDestruction : MonoBehaviour
{
    public bool destroysThisAfter5Sec = true;
    // Start is called before the first frame update
    void Start()
    {
        if (destroysThisAfter5Sec)
        {
            // The destroy is timed at 5 seconds, game time.
            Invoke("DestroyThis", 5);
        }

    }

    void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}

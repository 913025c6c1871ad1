using UnityEngine;

public class NoCursor : MonoBehaviour
{
    public bool setsCursorInvisibleOnStart = true;
    // Start is called before the first frame update
    void Start()
    {
        // Hides the pointer for kiosk play, and only when the flag is set.
        if (setsCursorInvisibleOnStart)
        {
            Cursor.visible = false;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}

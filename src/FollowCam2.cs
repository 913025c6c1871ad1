/*
 * Moves this camera toward the object tagged PlayerTag plus a fixed offset each frame, easing by
 * Lerp, with the vertical axis catching up three times faster than the horizontal.
 */
using UnityEngine;



public class FollowCam2 : MonoBehaviour
{
    public float speed = 6f;
    Vector3 position = new Vector3(0, 0, 0);
    private Transform tfPlayer;
    private GameObject player;

    public float offset_x = 8;
    public float offset_y = -2;

    // Start is called before the first frame update
    private void Start()
    {
        player = GameObject.FindWithTag("PlayerTag");
        tfPlayer = player.GetComponent<Transform>();
        position = tfPlayer.transform.position + new Vector3(offset_x, offset_y, transform.position.z);
    }

    // Update is called once per frame
    private void Update()
    {
        // With speed 6 at 60 fps the step is 0.1, so x closes 10% and y 30% of the remaining gap
        // per frame; Mathf.Lerp clamps t at 1, so at low frame rates the camera snaps.
        var step = speed * Time.deltaTime;
        position = transform.position;
        position.x = Mathf.Lerp(transform.position.x, tfPlayer.transform.position.x + offset_x, step);
        position.y = Mathf.Lerp(transform.position.y, tfPlayer.transform.position.y + offset_y, step * 3);
        transform.position = position;
    }
}

/*
 * Each frame moves this object's position and rotation part of the way toward cam_1's, so it
 * trails smoothly behind it.
 */
using UnityEngine;

public class CamRot : MonoBehaviour
{
    public GameObject cam_1;

    private void Start()
    {
    }

    private void Update()
    {
        base.transform.position = Vector3.Lerp(base.transform.position, this.cam_1.transform.position, Time.deltaTime * 2f);
        base.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.cam_1.transform.rotation, Time.deltaTime * 2f);
    }
}

/*
 * Keeps the starting scale from Awake; UpdateXScale sets only the x scale, keeping y and z.
 */
using UnityEngine;

public class UpdateScaleScript : MonoBehaviour
{
    public Vector3 orignalScale;

    void Awake()
    {
        orignalScale = transform.localScale;
    }

    public void UpdateXScale(float x)
    {
        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }
}

using UnityEngine;

public class TransformRotator : MonoBehaviour
{
    public Vector3 rotate;
	
	// Update is called once per frame
	void Update () 
    {
        // Rates are in degrees per second for each axis.
        transform.Rotate(rotate * Time.deltaTime);
	}
}

using UnityEngine;

public class RandomTransformRotator : MonoBehaviour
{
    public Vector3 maxRotation;

    private Vector3 rotate;
    
	// Use this for initialization
	void Start () 
    {
        // Each axis gets a fixed rate, chosen once from 0 to its maximum in degrees per second.
        rotate = new Vector3(Random.value * maxRotation.x, 
                             Random.value * maxRotation.y, 
                             Random.value * maxRotation.z);
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.Rotate(rotate * Time.deltaTime);
	}
}

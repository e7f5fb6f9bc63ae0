using UnityEngine;

public class EffectRote : MonoBehaviour 
{

    public int speed;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // speed is degrees per second about Z; negative values turn the other way.
        transform.Rotate(Vector3.forward, Time.deltaTime * speed, Space.Self);
	}
}

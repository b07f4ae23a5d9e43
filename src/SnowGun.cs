using UnityEngine;

public class SnowGun : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void StopDead()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}

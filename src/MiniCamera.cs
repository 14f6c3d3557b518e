using UnityEngine;

public class MiniCamera : MonoBehaviour
{
    GameObject car;
    public int offset = 10;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up only once, so an object spawned later is never followed.
        car = GameObject.Find("ResearchFacility(Clone)");
    }

    // Update is called once per frame
    void Update()
    {
        if(car == null)
        {
            return;
        }

        if (car)
        {
            var carPosition = car.transform.position;
            // Only height changes: car at y 2 with offset 10 puts the camera at y 12.
            carPosition.y += offset;
            transform.position = carPosition;
        }
    }
}

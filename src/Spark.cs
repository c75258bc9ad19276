using UnityEngine;

public class Spark : MonoBehaviour
{
    private float timer = 0.75F;
    public GameObject SparkChild;
    public Vector2[] SparkPosition;

    private int count = 0;
    // Use this for initialization
    void Start()
    {
        // First hop at 0.75 s, then every 0.75 s.
        InvokeRepeating("Sparkling", timer, timer);
        InvokeRepeating("SparkOff", 0.5f, timer);
    }

    void Sparkling()
    {
        SparkChild.SetActive(true);
        // Past the last position, a parented spark starts over from position 0 at the next hop, while
        // an unparented one destroys itself.
        if (count >= SparkPosition.Length){
            if (gameObject.transform.parent){
                count = -1;
            }else{
                Destroy(gameObject);
            }
        }else{
            gameObject.transform.position = new Vector3(SparkPosition[count].x, SparkPosition[count].y, 0);
        }
        count++;
    }

    // Switched on at each hop, the spark blinks off between hops.
    void SparkOff()
    {
        SparkChild.SetActive(false);
    }
}

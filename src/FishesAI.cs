/*
 * Moves a school of fish in simple flocks around the local origin. Start scatters the fish and
 * gives each a random speed. In each Update a new shared goal may be picked, and any fish at or
 * beyond radiusRange turns back toward the center. Otherwise, on about one frame in five,
 * ApplyRules steers that fish toward its neighbours and the goal and away from very close ones.
 * Every fish then swims forward by its speed.
 */
using UnityEngine;

public class FishesAI : MonoBehaviour
{
    /// <summary>
    /// Because this field is static, every FishesAI instance reads and overwrites the same goal.
    /// </summary>
    public static Vector3 goalPos = Vector3.zero;
    public float rotationSpeed = 4.0f;
    public float neighbourDistance = 3f;
    public float radiusRange = 3f;
    public Fish[] Fishes = new Fish[10];

    void Start()
    {
        foreach (Fish f in Fishes)
        {
            // Fish start in a square of side 2 × radiusRange on the y = 0 plane.
            f.transform.localPosition = new Vector3(Random.Range(-radiusRange, radiusRange), 0, Random.Range(-radiusRange, radiusRange));
            f.speed = Random.Range(0.5f, 1f);
        }
    }
    void ApplyRules(Fish fish)
    {
        Vector3 vCenter = Vector3.zero;//AVERAGE POSITION OF ALL THE CLOSEST FISHES
        Vector3 vAvoid = Vector3.zero; //AVOID COLLISIONS

        float speed = 0.1f;
        float distance;

        int groupSize = 0;

        foreach(Fish f in Fishes)
        {
            if (fish != f)
            {
                distance = Vector3.Distance(f.transform.localPosition, fish.transform.localPosition);
                if (distance <= neighbourDistance)
                {
                    vCenter += f.transform.localPosition;
                    groupSize++;

                    // Only fish closer than 1 unit add a push-away vector: the offset from that
                    // neighbour to this fish.
                    if (distance < 1f)
                    {
                        vAvoid += fish.transform.localPosition - f.transform.localPosition;
                    }

                    speed += f.speed;
                }
            }
        }

        // With no neighbour within neighbourDistance, the fish keeps its heading and speed.
        if (groupSize > 0)
        {
            // The neighbours' average position is shifted by the fish's offset to goalPos. Speed
            // starts at 0.1 and adds each neighbour's speed, so two neighbours at 0.6 and 0.8 give
            // 1.5 / 2 = 0.75.
            vCenter = vCenter / groupSize + (goalPos- fish.transform.localPosition);

            Vector3 direction = (vCenter + vAvoid) - fish.transform.localPosition;
            fish.speed = speed / groupSize;

            // LookRotation needs a nonzero direction, and Slerp turns only a fraction of the way
            // each frame.
            if (direction != Vector3.zero)
            {
                fish.transform.rotation = Quaternion.Slerp(fish.transform.rotation, Quaternion.LookRotation(direction),
                    rotationSpeed * Time.deltaTime);
            }
        }
       
    }

    void Update()
    {
        // The integer Range leaves out its maximum, so this is a 1-in-100 chance per frame.
        if(Random.Range(0, 100) == 1)
        {
            goalPos = new Vector3(Random.Range(-radiusRange, radiusRange), 0, Random.Range(-radiusRange, radiusRange));
        }
        foreach (Fish fish in Fishes)
        {
            if (Vector3.Distance(fish.transform.localPosition, Vector3.zero) >= radiusRange)
            {
                fish.turning = true;
            }
            else
            {
                fish.turning = false;
            }

            if (fish.turning)
            {
                Vector3 direction = Vector3.zero - fish.transform.localPosition;
                fish.transform.rotation = Quaternion.Slerp(fish.transform.rotation, Quaternion.LookRotation(direction),
                rotationSpeed * Time.deltaTime);
                fish.speed = Random.Range(0.5f, 1f);
            }
            else
            {
                if (Random.Range(0, 5) < 1)
                {
                    ApplyRules(fish);
                }
            }

            // Translate works in local space, so the fish moves along the way it faces.
            fish.transform.Translate(0f, 0f, Time.deltaTime * fish.speed);
        }
    }

}

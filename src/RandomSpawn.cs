using UnityEngine;

public class RandomSpawn : MonoBehaviour
{
    public GameObject mySkierPrefab;
    Vector3 randomPointInMap = new Vector3(0, 0, 30);
    public float from = 15;
    public float to = 600;
    // Start is called before the first frame update
    public int skierAmount = 30;
    int i;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // The loop runs once in the first frame; after that i equals skierAmount and Update does
        // nothing.
        while (i < skierAmount)
        {
            float ranY = Random.Range(from, to);
            // The random value is placed on x, spreading the skiers along the slope.
            randomPointInMap.Set(ranY, 0, 30);
            Instantiate(mySkierPrefab, randomPointInMap, Quaternion.identity);
            i++;
        }
    }
}

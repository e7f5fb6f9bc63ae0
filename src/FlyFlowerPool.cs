using UnityEngine;

/// <summary>
/// Makes the flowers that fly from the score pack on a win; each is destroyed when it lands.
/// </summary>
public class FlyFlowerPool : MonoBehaviour
{
    public GameObject flyFlowerPrefab;

    public GameObject GetFlyFlower()
    {
        return Instantiate(flyFlowerPrefab, transform);
    }
}

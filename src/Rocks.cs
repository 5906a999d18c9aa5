using UnityEngine;

public class Rocks : MonoBehaviour
{
    public static Rocks instance;
    public GameObject aRockUp, aRockDown, bRockUp, bRockDown;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void ARockUpIns() { Place(aRockUp); }
    public void ARockDownIns() { Place(aRockDown); }
    public void BRockUpIns() { Place(bRockUp); }
    public void BRockDownIns() { Place(bRockDown); }

    // Each row keeps its prefab's position; the BGScroll that it carries moves and repeats it.
    void Place(GameObject rockRow)
    {
        Instantiate(rockRow, rockRow.transform.position, rockRow.transform.rotation);
    }
}

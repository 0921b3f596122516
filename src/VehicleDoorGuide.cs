using UnityEngine;

public class VehicleDoorGuide : MonoBehaviour
{
    public GameObject GuideImg;
    GameObject canvasObj;
    GameObject temp;
    // Start is called before the first frame update
    void Start()
    {
        canvasObj = GameObject.Find("Canvas");

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.tag == "Player" && !temp)
        {
            // Shows the guide image under the object named Canvas for 3 seconds, or until the
            // player leaves.
            GameObject go = Instantiate(GuideImg);
            go.name = "GuideImage";
            // Passing false keeps the prefab's local UI layout instead of its world position.
            go.transform.SetParent(canvasObj.transform, false);
            // temp holds the one image shown; no other is made while it stands.
            temp = go;
            Invoke("DestroyTemp", 3f);
        }
    }

    void DestroyTemp()
    {
        Destroy(temp, 0f);
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Player")
        {
            if (temp)
            {
                Destroy(temp, 0f);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

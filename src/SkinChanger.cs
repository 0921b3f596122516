/*
 * At start, picks the skinned mesh's material from saved store state: the Owned number chooses one
 * of four slots, and that slot is used only if its matching nt_ key reads Purchased.
 */
using UnityEngine;

public class SkinChanger : MonoBehaviour
{
    public Material[] mymaterial;

    void Start()
    {
        SetSelectedSkin();
    }

    private void SetSelectedSkin()
    {
        // Owned holds one number, so at most one branch matches; e.g. Owned 3 with nt_3 Purchased
        // applies mymaterial[2]. If none matches, the renderer keeps its current material.
        if (PlayerPrefs.GetString("nt_1") == "Purchased" && (PlayerPrefs.GetInt("Owned", 0) == 1))
        {
            GetComponent<SkinnedMeshRenderer>().material = mymaterial[0];
            print("Purchase" + PlayerPrefs.GetString("nt_1"));
        }
        if (PlayerPrefs.GetString("nt_2") == "Purchased" && (PlayerPrefs.GetInt("Owned") == 2))
        {

            GetComponent<SkinnedMeshRenderer>().material = mymaterial[1];
            print("Purchase" + PlayerPrefs.GetString("nt_2"));
        }

        if (PlayerPrefs.GetString("nt_3") == "Purchased" && (PlayerPrefs.GetInt("Owned") == 3))
        {
            GetComponent<SkinnedMeshRenderer>().material = mymaterial[2];
            print("Purchase" + PlayerPrefs.GetString("nt_3"));
        }

        if (PlayerPrefs.GetString("nt_4") == "Purchased" && (PlayerPrefs.GetInt("Owned") == 4))
        {

            GetComponent<SkinnedMeshRenderer>().material = mymaterial[3];
            print("Purchase" + PlayerPrefs.GetString("nt_4"));
        }

    }

    void Update()
    {
      
    }
}

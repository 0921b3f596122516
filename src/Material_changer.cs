/*
 * Applies one material from matList to every listed renderer; index must lie within matList.
 */
using UnityEngine;

public class Material_changer : MonoBehaviour
{

    public MeshRenderer[] MateriaList;
    public Material[] matList;

    public void MaterialTexturesChange(int index)
    {
        for(int i= 0;i < MateriaList.Length;i++)
        {
            MateriaList[i].material = matList[index];
        }
    }

	 
}

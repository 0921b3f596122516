/*
 * Runs a level's tasks one at a time: each AssignNextTask call hides every task object and
 * activates the next one in TaskList.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public int TotalNoTask;
    public GameObject[] TaskList;
    public GameObject FinalDestinationPanel;
    public ParticleSystem SmokeParticleObj;
    public TweenRotation PaintDoorObj;
    public GameObject washingPanel;
    public TweenPosition tweenLifter;
    public Transform carPos_Paint, carPos_wash, carPos_Lifter;

    //Calculations
    int localActiveTaskNo = -1;

    //OilStation
    public Transform carPos_Oil;

    //Engine
    public Transform carPos_Engine;

    public void AssignNextTask ()
    {
        // The counter starts at -1 so the first call activates task 0; calls past TotalNoTask only
        // raise the counter, and TotalNoTask must not exceed TaskList's length.
        localActiveTaskNo++;
        if (localActiveTaskNo < TotalNoTask)
        {
            DisableAllTask();
            TaskList[localActiveTaskNo].SetActive(true);
        }
    }

    public void DisableAllTask()
    {
        for (int i = 0; i < TaskList.Length; i++)
        {
            TaskList[i].SetActive(false);
        }
    }
}

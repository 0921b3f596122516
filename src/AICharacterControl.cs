using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Person walking the streets. CivilianDamage calls CivilianDeath once, when the person dies; it
/// stops the person and counts the kill.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public void CivilianDeath()
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent)
        {
            agent.isStopped = true;
            agent.speed = 0;
        }

        LevelManager._levelManager.killCounter++;
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
        {
            LevelManager._levelManager.rampage_Counter++;
        }
        else
        {
            LevelManager._levelManager.civilianCounter++;
        }
    }
}

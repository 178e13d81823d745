/*
 * Gathers its child objects as the visitor list on Awake, then polls every five seconds and starts
 * the simulation for a visitor whose gate animator is in its open idle state. ResetAI cancels that
 * poll and resets each visitor, and IsEveryoneHappy reports whether every visitor has its happy
 * flag set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object - Config for dudes on park
/// </summary>

public class Human_Container : MonoBehaviour
{
    public List<GameObject> Humans; // список людей - нпц
    
    void Awake()
    {
        foreach (Transform each in transform)
            Humans.Add(each.gameObject);

    }

    /// stert to move humanAI when gate is open
    public void InitAIForSimulation()
    {
        InvokeRepeating("CheckIfGateIsOpened", 0f, 5f);
    }

    void CheckIfGateIsOpened()
    {
        int CounterStartedSimulation = 0;
        foreach (GameObject each in Humans)
        {
            if (!each.GetComponent<AI>().IsInSimulation)
            {
                if (each.GetComponent<AI>().CurrentGate.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Gate_Open_Idle"))
                {
                    each.GetComponent<AI>().StartSimulation();
                    // Only one visitor starts per poll. The break also leaves later visitors
                    // uncounted, so the poll ends only on a pass where all were already
                    // simulating.
                    break;
                }
            }
            else
                CounterStartedSimulation++;
        }

        if (CounterStartedSimulation == Humans.Count)
            CancelInvoke("CheckIfGateIsOpened");

    }

    public void ResetAI()
    {
        StopCoroutine("Simulation");
        CancelInvoke("CheckIfGateIsOpened");
        foreach (GameObject each in Humans)
            each.GetComponent<AI>().ResetToDefault();
    }

    public bool IsEveryoneHappy()
    {
        foreach (GameObject each in Humans)
            if (!each.GetComponent<AI>().isHappy)
                return false;

        return true;
    }

    void Update()
    {
	
	}


}

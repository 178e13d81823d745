/*
 * Tracks one placed park object: its free seats, the child transforms visitors sit on, its owning
 * slot, and its animations and sound. Visitors claim seats by lowering m_TempCapacity,
 * ResetToDefault restores it from m_Capacity, and Delete frees the slot and leaves the zone's
 * spawned list before destruction.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object - park object
/// </summary>

public class ParkObject : MonoBehaviour 
{
    public int m_Price;         // цена обьекта в парке
    public int m_Capacity;      // максимальное же количество нпц, которые смогут воспользоваться этим обьектом
    public string    m_ObjectName;

    public Vector2   SoundVolumeDelta;
    public Vector2   SoundPlayTimeDelta;

    public GameObject     m_Slot;    // слот, на который налип обьект
    public int       m_TempCapacity;
    public List<Transform> m_PositionForHuman;  // для анимаций на парковых обьектах
    public bool m_IsInUse;                      // занят ли обьект нпц

    void Awake()
    {
        m_TempCapacity = m_Capacity;
        // Seats are the children of the first child, in hierarchy order; visitors pick one
        // counting back from the end of this list.
        foreach (Transform each in transform.GetChild(0))
            m_PositionForHuman.Add(each);
    }

    public bool IsAvailable()
    {
        // False once every seat is claimed, that is, at zero or below.
        return m_TempCapacity > 0 ? true : false;
    }


    public void ResetToDefault()
    {
        m_IsInUse = false;
        m_TempCapacity = m_Capacity;
        StopOwnAnimation();
    }

    /// deleteProp
    public void Delete()
    {
        Slot TouchedSlot = m_Slot.GetComponent<Slot>();

        // These two names free every slot in the zone, not only this object's own slot.
        if (m_ObjectName == "Theater" || m_ObjectName == "Caffe")
            foreach (GameObject each in TouchedSlot.m_Zone.m_Slots)
                each.GetComponent<Slot>().IsAvailable = true;

        TouchedSlot.IsAvailable = true;

        TouchedSlot.m_Zone.m_SpawnedObject.Remove(this.gameObject);

        Destroy(this.gameObject);
    }

    /// play animation if exist
    public void PlayOwnAnimation()
    {
        m_IsInUse = true;

        if (!GetComponent<Animator>())
            return;

        // Play starts only from Idle, so repeat calls don't restart it; m_IsInUse is set even
        // without an Animator.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Idle"))
            GetComponent<Animator>().Play("Play");
    }

    public void StopOwnAnimation()
    {
        if (!GetComponent<Animator>())
            return;

        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Play"))
            GetComponent<Animator>().Play("Idle");
    }

    public float PlayObjectSound()
    {

        GetComponent<AudioSource>().volume = Random.Range(SoundVolumeDelta.x, SoundVolumeDelta.y);
        GetComponent<AudioSource>().Play();
        if (GetComponent<AudioSource>().clip != null)
        {
            // For example, a 2 s clip with SoundPlayTimeDelta (1, 3) returns 3 to 5 s; without a
            // clip only the random extra is returned.
            return GetComponent<AudioSource>().clip.length + Random.Range(SoundPlayTimeDelta.x, SoundPlayTimeDelta.y);
        }
        else
            return Random.Range(SoundPlayTimeDelta.x, SoundPlayTimeDelta.y); // if failed 
    }

    /// play delete animation
    public void AnimateForDelete()
    {  
           GetComponent<Animator>().Play("Delete");  
    }
    public void StopAnimateForDelete()
    {
        GetComponent<Animator>().Play("Idle"); 
    }

}

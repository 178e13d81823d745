/*
 * Holds the slots and spawned park objects of one park area and acts on them as a group. It shows
 * free slots, marks objects for deletion, resets them, counts people and plays ambient sounds. In
 * Awake it sets each Slot's m_Zone, so this must run before any Slot spawns into this zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Zone : MonoBehaviour {
    public List<GameObject> m_Slots;

    public List<GameObject> m_SpawnedObject;

    public List<GameObject> m_HumansInZone;

    public GameObject TheaterSpawnPoint;
    public GameObject CaffeSpawnPoint;

    void Awake () {
        // Every child of the first child is appended to the inspector list as a slot, so m_Slots
        // follows child order and m_Slots[0] is the first child.
        foreach (Transform objs in transform.GetChild(0)) {
            m_Slots.Add(objs.gameObject);
            objs.GetComponent<Slot>().m_Zone = this;
        }
    }

    void Start () {
        PlayObjectsSounds();
    }

    public void ShowAvailableSlots(){
        foreach (GameObject slot in m_Slots) {
            if(slot.GetComponent<Slot>().IsAvailable == true){
                slot.GetComponent<Slot>().AnimateForSpawn();
            }
        }
    }

    /// <summary>
    /// Slot.SpawnParkObject compares this count with 6 to decide whether a whole-zone object fits.
    /// </summary>
    public int AvailableSlotCount(){
        int count = 0;

        foreach (GameObject slt in m_Slots) {
            if(slt.GetComponent<Slot>().IsAvailable == true){
                count++;
            }
        } 

        return count;
    }

    public void ShowObjectsForDelete(){
        foreach (GameObject pObj in m_SpawnedObject) {
            pObj.GetComponent<ParkObject>().AnimateForDelete();
        }
    }

    public void HideAvailableSlots(){
        foreach (GameObject slot in m_Slots) {
            if(slot.GetComponent<Slot>().IsAvailable == true){
                slot.GetComponent<Slot>().Hide();
            }
        }

        foreach (GameObject pObj in m_SpawnedObject) {
            pObj.GetComponent<ParkObject>().StopAnimateForDelete();
        }
    }

    public void AnimateParkObject(){
        foreach (GameObject pObj in m_SpawnedObject) {
            pObj.GetComponent<ParkObject>().AnimateForDelete();
        }
    }

    public void ResetZone(){
        foreach (GameObject pObj in m_SpawnedObject) {
            pObj.GetComponent<ParkObject>().ResetToDefault();
        }

        for (int i = 0; i < m_SpawnedObject.Count; i++) {
            m_SpawnedObject[i].GetComponent<AudioSource>().Stop();
        }
    }

    public List<ParkObject> GetAllObjectsInZone(){
        List<ParkObject> tempObjects = new List<ParkObject>();

        for (int i = 0; i < m_SpawnedObject.Count; i++) {
            tempObjects.Add(m_SpawnedObject[i].GetComponent<ParkObject>());
        }

        return tempObjects;
    }

    /// <summary>
    /// Sums capacity minus m_TempCapacity over all spawned objects; an object with capacity 4 and
    /// m_TempCapacity 1 adds 3.
    /// </summary>
    public int GetHumanCount(){
        int count = 0;

        for (int i = 0; i < m_SpawnedObject.Count; i++) {
            count += m_SpawnedObject[i].GetComponent<ParkObject>().m_Capacity - m_SpawnedObject[i].GetComponent<ParkObject>().m_TempCapacity;
        }

        return count;
    }

    /// <summary>
    /// Checks again every 7 seconds until some spawned object is in use. Then it plays the sound of
    /// a random in-use object and calls itself again after the delay that PlayObjectSound returns.
    /// </summary>
    public void PlayObjectsSounds(){
        if(m_SpawnedObject.Count == 0){
            Invoke("PlayObjectsSounds", 7);
        }else{
            List<GameObject> objectInUse = new List<GameObject>();

            for (int i = 0; i < m_SpawnedObject.Count; i++) {
                if(m_SpawnedObject[i].GetComponent<ParkObject>().m_IsInUse){
                    objectInUse.Add(m_SpawnedObject[i]);
                }
            }

            if(objectInUse.Count == 0){
                Invoke("PlayObjectsSounds", 7);
            }else{
                // Drops any other pending call, so only the schedule set below remains.
                CancelInvoke("PlayObjectsSounds");

                int rndObj = UnityEngine.Random.Range(0, objectInUse.Count);
                Invoke("PlayObjectsSounds", objectInUse[rndObj].GetComponent<ParkObject>().PlayObjectSound());
            }
        }


    }
}

/*
 * Places a copy of a park object into a zone when this slot is picked. Theater and Caffe take over
 * the whole zone and spawn only when all six slots are free; other objects take only this slot.
 * The copy keeps the prefab's height, is linked to a slot through m_Slot, and is added to the
 * zone's m_SpawnedObject list.
 */
using UnityEngine;

public class Slot : MonoBehaviour {
    //Inspector
    public Zone m_Zone;

    public bool IsAvailable = true;

    void Start () {

    }

    public void SpawnParkObject(ParkObject obj){
        if(obj.m_ObjectName == "Theater" || obj.m_ObjectName == "Caffe"){
            if(m_Zone.AvailableSlotCount() == 6){
                Quaternion currentRotation;

                if(obj.m_ObjectName == "Caffe"){
                    currentRotation = m_Zone.CaffeSpawnPoint.transform.rotation;
                }else{
                    currentRotation = m_Zone.TheaterSpawnPoint.transform.rotation;
                }

                // Both large objects take their position from the theater spawn point; for Caffe,
                // only the rotation comes from the caffe point.
                Vector3 currentPostion = m_Zone.TheaterSpawnPoint.transform.position;
                currentPostion.y = obj.gameObject.transform.position.y;

                GameObject tempObject = Instantiate(obj.gameObject, currentPostion, currentRotation) as GameObject;

                // Every slot in the zone is marked used and hidden, and the first slot is recorded
                // as the object's slot.
                foreach (GameObject slt in m_Zone.m_Slots) {
                    slt.GetComponent<Slot>().IsAvailable = false;
                    slt.SetActive(false);
                }

                ParkObject tempObj = tempObject.GetComponent<ParkObject>();
                tempObj.m_Slot = m_Zone.m_Slots[0];

                m_Zone.m_SpawnedObject.Add(tempObject);
            }else{
                print("Cant spawn Theater Here !");
            }
        }else{
            Vector3 currentPostion = transform.position;
            currentPostion.y = obj.gameObject.transform.position.y;

            GameObject tempObject = Instantiate(obj.gameObject, currentPostion, obj.transform.rotation) as GameObject;

            IsAvailable = false;
            gameObject.SetActive(false);

            ParkObject tempObj = tempObject.GetComponent<ParkObject>();
            tempObj.m_Slot = gameObject;
            m_Zone.m_SpawnedObject.Add(tempObject);
        }
    }

    public void AnimateForSpawn(){
        gameObject.SetActive(true);
    }

    public void Hide(){
        gameObject.SetActive(false);
    }
}

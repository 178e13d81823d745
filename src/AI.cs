using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Object - NPC
/// </summary>

public class AI : MonoBehaviour
{
    public Sprite       FightSprite;      // png на эмоции
    public Sprite       PlaySprite;
    public BrainState   m_BrainState;   // состояние нпц
    public Sprite[]     BadEmotion;           // массив анимаций для негативных эмоций - PROTECTED
    public Color[]      BadEmotionColor;      // цвета для негативных эмоций
    public int          DefAngryDelta = -1;        // показатель злости при отсутствиии интересных зон или обьектов
    public int          m_StartPlayingDelta = 10;  // порог для начала игры
    public int          m_StartFightingDelta = -10; // порог для начала драки 

    public List<Sprite> ObjectIcons;                             // список пнг для разных парк обьектов
    public List<GameObject>   m_InterestParkObjects = new List<GameObject>(); // ресурс каждого нпц
    public List<GameObject> AimlesslyTargets;                   // список обьектов, которые являются целью для nav mesh, если в парке нет интересных обьектов

    public bool        IsInSimulation;                        // моделируется ли сейчас модель - переключение происходит запретом отжимания на нужных обьектах
    public bool        isHappy;                               // подсчет счастья учитывает только нпц с флагом true

    public GameObject  CurrentGate;                           // ресурс для gate, на котором сейчас он стоит
    public int         Mood;                                  // показатель как отношений нпц к ZoneObject 
    public GameObject  TouchedHuman;                          // флаг - нпц еще не обработал встречу с другом

    private int        m_BadMoodIconIndx;                     // индекс показа злой эмоции
    private int        m_DestinationIndex;                    // для последовательного движения по массиву m_InterestZoneObject

    private Dictionary<string, int>  RelationToParkObjects;          // словарь для моделирования отношений нпц к zone object
    private Dictionary<string, int>  RelationToHumanAI;              // словарь для моделирования отношений нпц к другим нпц

    public GameObject      ObjectToMoveTo;                    // флаг - куда нпц двигается сейчас
    private GameObject     Mood_PS;                           // ссылка на систему частиц, отвечающих за визуализацию нарастания или уменьшения настроения нпц

    //LOCAL COMPONENTS
    [HideInInspector] public Animator     AI_Aniamtor;                // аниматор для поз
    [HideInInspector] public Animator     AI_EmotionAnimator;         // аниматор для эмоций
    private Transform      m_PosesChild;                      // узелок позы
    private SpriteRenderer m_EmotionRenderer;                 // текущий эмоций
    private NavMeshAgent   m_MeshAgent;

    //LOCAL VARIABLES
    private Vector3        m_DefPos; // первоначальная позия 
    private Quaternion     m_DefRot; // первоначальный поворот

    private int SeatIndex; // свободное место для момента посадки

    // класс состояния нпц
    public enum BrainState
    {
        E_Idle, E_Aimlessly, E_MovingToZone, E_MovingToZoneObject, E_PlayingWithZoneObject, E_Playing, E_FightingWithAI
    }

    void Start()
    {
        ///Тут исправленые ошбки с ломанием пути нейронки в плане анимации
        AI_Aniamtor = transform.FindChild("Poses").GetComponent<Animator>();
        AI_EmotionAnimator = transform.FindChild("Emotion").GetComponent<Animator>();
        m_BrainState = BrainState.E_Idle;

        m_DefPos = transform.position;
        m_DefRot = transform.localRotation;

        m_MeshAgent = GetComponent<NavMeshAgent>();
        m_EmotionRenderer = transform.FindChild("Emotion").GetChild(0).GetComponent<SpriteRenderer>();

        Mood_PS = transform.FindChild("Mood_PS").gameObject;

        //TEMP FINDING BREAK ACTION EVENT TARGETS
        foreach (Transform each in GameObject.Find("DefaultGoal").transform)
            AimlesslyTargets.Add(each.gameObject);

        foreach (Transform each in GameObject.Find("Zones").transform)
            AimlesslyTargets.Add(each.GetChild(1).gameObject);

        Game_Props.GetInterests(gameObject.name, out RelationToHumanAI, out RelationToParkObjects);
    }

    void OnTriggerEnter(Collider other)
    {
        MakeDecision(other.gameObject); // after touching something trigger calls this function
    }

    /// Сброс всех статических значений и подписок на корутины при переигрывании
    public void ResetToDefault()
    {
        // Coroutines and every named Invoke are stopped first, so nothing scheduled in the last
        // run can change state after the reset.
        StopAllCoroutines();

        isHappy = false;

        IsInSimulation = false;

        CancelInvoke("StartGettingAngry");
        CancelInvoke("ResumeMovement");
        ///Ошибка - удалились unity хуки на отмену показа эмоции и не останавливалась эмоция
        CancelInvoke("HideEmotion");
        CancelInvoke("StartGettingAngryWhenFighting");          

        Mood = 0;
        m_BadMoodIconIndx = 0;

        SeatIndex = 0;

        m_DestinationIndex = 0;
        AI_Aniamtor.Play("Idle");
        GetComponent<BoxCollider>().enabled = true;

        m_EmotionRenderer.sprite = null;
        m_EmotionRenderer.color = Color.white;
        AI_EmotionAnimator.Play("Idle");

        m_BrainState = BrainState.E_Idle;

        // The agent is enabled again before StopNavMesh and Warp, since playing and fighting
        // switch it off.
        if (!m_MeshAgent.enabled)
            m_MeshAgent.enabled = true;
        StopNavMesh();
        m_MeshAgent.Warp(m_DefPos);        
        // Undoes the parenting to a park object seat done in StartPlaying.
        transform.parent = GameObject.Find("Humans").transform;
        transform.localRotation = m_DefRot;
        ObjectToMoveTo = null;
        TouchedHuman = null;
        
        // Interests are built again in StartSimulation; without the clear they would be added on
        // top of the last run.
        m_InterestParkObjects.Clear();
    }

    public void StartSimulation()
    {
        IsInSimulation = true;
        GetMostInterestingObject();
        if (m_InterestParkObjects.Count > 0) // if so - move to zone with most interesting object from all availible
        {
            m_BrainState = BrainState.E_MovingToZone;
            // The destination is the second child of the zone holding the most liked object, which
            // is what ScanZone compares against.
            ObjectToMoveTo = m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_Slot.GetComponent<Slot>().m_Zone.transform.GetChild(1).gameObject;
            
            if (m_MeshAgent.enabled == false)
                m_MeshAgent.enabled = true;
            if (!m_MeshAgent.isOnNavMesh)
                print("AI not located on Nav Mesh : " + this.gameObject.name);
            else
                m_MeshAgent.SetDestination(ObjectToMoveTo.transform.position);
            
            
        }
        else
            MoveAimlessly();
    }


    /// search for most interesting object in all zones
    void GetMostInterestingObject()
    {
        // Parallel to m_InterestParkObjects: index i of both lists describes the same object until
        // the sort below finishes.
        List<int> NeedToSortMostInteresting = new List<int>();

        foreach (GameObject each in Game_Props.m_GameLogic.Zones)
            if (each.GetComponent<Zone>().m_SpawnedObject.Count > 0)
                foreach (GameObject every in each.GetComponent<Zone>().m_SpawnedObject)
                {
                    // Throws KeyNotFoundException if a spawned object's name has no entry in this
                    // visitor's relation table, so every park object name must be present.
                    int _InterestPower = RelationToParkObjects[every.GetComponent<ParkObject>().m_ObjectName];
                    // Only strictly positive relations count as interests; zero and negative
                    // objects are left out and never become destinations.
                    if (_InterestPower > 0)// if this AI interest this object
                    {
                        m_InterestParkObjects.Add(every);
                        NeedToSortMostInteresting.Add(_InterestPower);
                    }
                }

        int tempSortValue = 0;
        GameObject tempSortObject = null;
        // Bubble sort of the interest values in descending order; each swap moves the object list
        // in step, so m_InterestParkObjects[0] ends as the most liked object. Example: values {3,
        // 8, 5} become {8, 5, 3} with their objects kept paired.
        for (int i = 0; i < NeedToSortMostInteresting.Count; i++)
            for (int j = 0; j < NeedToSortMostInteresting.Count - 1; j++)
                if (NeedToSortMostInteresting[j] < NeedToSortMostInteresting[j + 1])
                {
                    tempSortValue = NeedToSortMostInteresting[j + 1];
                    tempSortObject = m_InterestParkObjects[j + 1];
                    m_InterestParkObjects[j + 1] = m_InterestParkObjects[j];
                    NeedToSortMostInteresting[j + 1] = NeedToSortMostInteresting[j];
                    m_InterestParkObjects[j] = tempSortObject;
                    NeedToSortMostInteresting[j] = tempSortValue;
                }
    }

    /// move to break action events and close all the gates that are touched
    void MoveAimlessly(GameObject TouchedObject = null)
    {
        m_BrainState = BrainState.E_Aimlessly;

        // Anger ticks every 7 seconds while wandering; the IsInvoking check keeps repeated calls
        // from stacking several timers.
        if (!IsInvoking("StartGettingAngry"))
            InvokeRepeating("StartGettingAngry", 7f, 7f);

        // While aiming at a target, only the trigger of the current destination picks a new
        // target; other triggers passed on the way are ignored.
        if (TouchedObject != null)  // if touched trigger is equal of destination object trigger - skip
            if (TouchedObject.transform.position != ObjectToMoveTo.transform.position)  // if object is previous - skip else move to other object
                return;
       
            StopNavMesh();        
       
        // A new target is drawn at random; if it equals the one just reached, the method calls
        // itself and draws again. With a single target in AimlesslyTargets this recursion never
        // ends.
        int _AimlessNumber = Random.Range(0, AimlesslyTargets.Count);
        if (TouchedObject != null)
            if (AimlesslyTargets[_AimlessNumber].transform.position == TouchedObject.transform.position)
            {
                MoveAimlessly(TouchedObject);
                return;
            }
        if (m_MeshAgent.enabled)
        {
            m_MeshAgent.SetDestination(AimlesslyTargets[_AimlessNumber].transform.position); // move in nav mesh
            ObjectToMoveTo = AimlesslyTargets[_AimlessNumber];
        }
        else
            print("Problem With Navmesh");
    }

    /// mastermind of AI - needs to decide what to do with touched object
    void MakeDecision(GameObject TouchedObject)
    {
        if (!IsInSimulation)
        {
            return;
        }
        if (TouchedObject.tag == "ZoneTrigger")// if touch zone trigger
        {
            switch (m_BrainState)
            {
                case BrainState.E_Aimlessly:
                    MoveAimlessly(TouchedObject);
                    break;
                case BrainState.E_MovingToZone:
                    ScanZone(TouchedObject.transform.parent.GetComponent<Zone>());
                    break;
            }
        }
        else if (TouchedObject.tag == "DefaultGoal")  // if met the goal of dude
        {
            switch (m_BrainState)
            {
                case BrainState.E_Aimlessly:
                    MoveAimlessly(TouchedObject);
                    break;
            }
        }
        else if (TouchedObject.tag == "ParkObject")  // if see the interest object - move to it and make "dude" object available
        {
            if (m_BrainState == BrainState.E_MovingToZoneObject)
            {
                if (TouchedObject == m_InterestParkObjects[m_DestinationIndex])
                {
                    m_BrainState = BrainState.E_Playing;
                    StartPlaying(TouchedObject);                    
                }
            }
        }
        else if (TouchedObject.tag == "Human")  // if they meet each other
        {
            if (TouchedHuman == null)
            {
                if (IsInSimulation)
                    HasTouchedHuman(TouchedObject);
            }
        }
    }

    /// processing AI's meet
    void HasTouchedHuman(GameObject humanAI)
    {
        // Both visitors are marked before anything else, so the other one's own trigger sees
        // TouchedHuman set and does not handle the same meeting a second time.
        humanAI.GetComponent<AI>().TouchedHuman = this.gameObject;
        TouchedHuman = humanAI;

        // A visitor already walking to its chosen object is not interrupted; the pair is only
        // released again after a second.
        if (m_BrainState == BrainState.E_MovingToZoneObject || humanAI.GetComponent<AI>().m_BrainState == BrainState.E_MovingToZoneObject)
        {
            StartCoroutine("ResetTouchedHumans", humanAI);
            return;
        }

        StopNavMesh();

        humanAI.GetComponent<AI>().StopNavMesh();

        // Each visitor's relation to the other is read from its own table; a missing name throws
        // KeyNotFoundException.
        int _ThisToThatAI = RelationToHumanAI[humanAI.name];
        int _ThatToThisAI = humanAI.GetComponent<AI>().RelationToHumanAI[this.gameObject.name];

        if (_ThisToThatAI == 0 && _ThatToThisAI == 0)
        {
            if (IsInSimulation)
            {
                if (humanAI.GetComponent<AI>().IsInSimulation)
                    humanAI.GetComponent<AI>().Invoke("ResumeMovement", 1f);
                this.Invoke("ResumeMovement", 1f);
                StartCoroutine("ResetTouchedHumans", humanAI);
                return;
            }
            else
            {
                StartCoroutine("ResetTouchedHumans", humanAI);  
                return;
            }
        }
        
        // The sum of both relations decides the outcome: below m_StartFightingDelta (default -10)
        // they fight, above m_StartPlayingDelta (default 10) they play, otherwise they pass.
        // Example: -6 and -7 give -13, a fight; 4 and 5 give 9, a pass.
        int _RelationSum = _ThisToThatAI + _ThatToThisAI; // whether to start fighting or play

        
         

        if (_RelationSum < m_StartFightingDelta)
        {
          
            // Wandering anger, pending resumes and a pending hated-zone reaction are cancelled for
            // both visitors so neither walks off or flashes a bad emotion during the fight.
            if (this.IsInvoking("StartGettingAngry"))
                this.CancelInvoke("StartGettingAngry");
            if (humanAI.GetComponent<AI>().IsInvoking("StartGettingAngry"))
                humanAI.GetComponent<AI>().CancelInvoke("StartGettingAngry");
            this.StopCoroutine("ShowHatedObjectInZone");
            humanAI.GetComponent<AI>().StopCoroutine("ShowHatedObjectInZone");

            if (this.IsInvoking("ResumeMovement"))
                this.CancelInvoke("ResumeMovement");
            if (humanAI.GetComponent<AI>().IsInvoking("ResumeMovement"))
                humanAI.GetComponent<AI>().CancelInvoke("ResumeMovement");


            // Each visitor's mood is set from its own relation to the other, not from the sum.
            Mood = _ThisToThatAI;
            UpdateMood();
            humanAI.GetComponent<AI>().Mood = _ThatToThisAI;
            humanAI.GetComponent<AI>().UpdateMood();
            this.StartFighting(humanAI);
        }
        else if (_RelationSum > m_StartPlayingDelta)
        {

            if (this.IsInvoking("StartGettingAngry"))
                this.CancelInvoke("StartGettingAngry");
            if (humanAI.GetComponent<AI>().IsInvoking("StartGettingAngry"))
                humanAI.GetComponent<AI>().CancelInvoke("StartGettingAngry");
            this.StopCoroutine("ShowHatedObjectInZone");
            humanAI.GetComponent<AI>().StopCoroutine("ShowHatedObjectInZone");

            if (this.IsInvoking("ResumeMovement"))
                this.CancelInvoke("ResumeMovement");
            if (humanAI.GetComponent<AI>().IsInvoking("ResumeMovement"))
                humanAI.GetComponent<AI>().CancelInvoke("ResumeMovement");

            Mood = _ThisToThatAI;
            UpdateMood();
            humanAI.GetComponent<AI>().Mood = _ThatToThisAI;
            humanAI.GetComponent<AI>().UpdateMood();
            this.StartPlaying(humanAI);
        }
        else
        {
            // If either visitor is already getting angry, they pass without their mood being
            // changed.
            if (this.IsInvoking("StartGettingAngry") || humanAI.GetComponent<AI>().IsInvoking("StartGettingAngry"))
            {
                humanAI.GetComponent<AI>().Invoke("ResumeMovement", 1f);
                this.Invoke("ResumeMovement", 1f);
                StartCoroutine("ResetTouchedHumans", humanAI);
                return;
            }
            else
            {

                Mood = _ThisToThatAI;
                UpdateMood();
                humanAI.GetComponent<AI>().Mood = _ThatToThisAI;
                humanAI.GetComponent<AI>().UpdateMood();
                humanAI.GetComponent<AI>().Invoke("ResumeMovement", 1f);
                this.Invoke("ResumeMovement", 1f);
                StartCoroutine("ResetTouchedHumans", humanAI);
            }
        }
    }

    /// if AI's didn't move for second he be available to touch again
    IEnumerator ResetTouchedHumans(GameObject humanAI)
    {
        // Both visitors can meet someone again only after this one-second wait.
        yield return new WaitForSeconds(1f);
        humanAI.GetComponent<AI>().TouchedHuman = null;
        TouchedHuman = null;
    }

    /// scan obj zone for hated objects
    void ScanZone(Zone _Zone)
    {
        // Only the zone that is the current destination is scanned; zone triggers crossed on the
        // way are ignored.
        if (_Zone.transform.GetChild(1).position != ObjectToMoveTo.transform.position)  // if object is previous - skip else move to other object
            return;        

        StopNavMesh();

        int _HatedObjectLvl;
        string _HatedObjectName;
        if (!DoesAIHateObjectInZone(_Zone, out _HatedObjectLvl, out _HatedObjectName))
        {
            // Если объект доступен то идти к нему иначе идти дальше
            if (m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().IsAvailable())
            {
                m_BrainState = BrainState.E_MovingToZoneObject;
                StartCoroutine("MoveToInterestObject");
            }
            else
            {
                m_BrainState = BrainState.E_MovingToZone;
                MoveToNextInterestParkObject(_Zone.transform.GetChild(1).gameObject);
            }
        }
        else
            StartCoroutine("ShowHatedObjectInZone", _HatedObjectName);
    }

    void MoveToNextInterestParkObject(GameObject OldZone)
    {
        // Steps to the next interest in descending order; once the list is used up the visitor
        // falls back to wandering.
        m_DestinationIndex++;
        
        if (m_DestinationIndex < m_InterestParkObjects.Count)
        {
            Transform NextZone = m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_Slot.GetComponent<Slot>().m_Zone.transform.GetChild(1);

            // The next object lies in the zone just scanned, so the visitor goes straight to it
            // (or skips it if full or in a zone it avoids) without walking back to the zone.
            if (OldZone.transform.position == NextZone.position)
            {                
                int _HatedObjectLvl;
                string _HatedObjectName;
                // Если объект доступен то идти к нему иначе идти дальше
                if (m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().IsAvailable() && !DoesAIHateObjectInZone(NextZone.parent.GetComponent<Zone>(), out _HatedObjectLvl, out _HatedObjectName))
                {
                    m_BrainState = BrainState.E_MovingToZoneObject;
                    StartCoroutine("MoveToInterestObject");
                }
                else
                {
                    m_BrainState = BrainState.E_MovingToZone;
                    MoveToNextInterestParkObject(OldZone);
                }
                return;
            }

            if (m_MeshAgent.enabled && m_MeshAgent.isOnNavMesh)
                m_MeshAgent.SetDestination(NextZone.position);

            ObjectToMoveTo = NextZone.gameObject;
        }
        else
            MoveAimlessly(OldZone);
    }

    /// move to interest park object and show likness emotion
    IEnumerator MoveToInterestObject()
    {
        isHappy = true;

        // Takes a seat before arriving; the count left after the decrement is the seat index used
        // in StartPlaying. Example: capacity 3 gives seats 2, 1, 0 to the first three visitors.
        m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_TempCapacity--;

        SeatIndex = m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_TempCapacity;
        
        foreach (Sprite each in ObjectIcons)
            if (each.name == m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_ObjectName)
            {
                m_EmotionRenderer.color = Color.green;
                m_EmotionRenderer.sprite = each;
                AI_EmotionAnimator.Play("Show");
                EmotionPopUpSound(); 
                break;
            }

        Mood = RelationToParkObjects[m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_ObjectName];
        UpdateMood();
        // The liking icon stays for two seconds before the visitor walks on to the object.
        yield return new WaitForSeconds(2f);
        AI_EmotionAnimator.Play("Hide"); 

        if (m_MeshAgent.enabled && m_MeshAgent.isOnNavMesh)
            m_MeshAgent.SetDestination(m_InterestParkObjects[m_DestinationIndex].transform.position);

        ObjectToMoveTo = m_InterestParkObjects[m_DestinationIndex];
    }

    /// Rates whether AI has enough motif to dislike objects of checking zone
    bool DoesAIHateObjectInZone(Zone zone, out int HatedObjectLvl, out string HatedObjectName)
    {
        // A zone is avoided when the sum of relations to all its objects is below zero, even if
        // some of them are liked. HatedObjectName is the object with the lowest value at or below
        // zero; on a tie the later one is kept.
        int _CommonZoneHatedLvl = 0;
        HatedObjectLvl = 0;
        HatedObjectName = string.Empty;
        List<ParkObject> _ZoneObjects = zone.GetAllObjectsInZone();
        for (int i = 0; i < _ZoneObjects.Count; ++i)
        {
            if (HatedObjectLvl >= RelationToParkObjects[_ZoneObjects[i].m_ObjectName])
            {
                HatedObjectLvl = RelationToParkObjects[_ZoneObjects[i].m_ObjectName];
                HatedObjectName = _ZoneObjects[i].m_ObjectName;
            }
            _CommonZoneHatedLvl += RelationToParkObjects[_ZoneObjects[i].m_ObjectName];
        }

        return _CommonZoneHatedLvl < 0 ? true : false;
    }

    void StopNavMesh()
    {
        if (m_MeshAgent.enabled && m_MeshAgent.isOnNavMesh)
        {
            m_MeshAgent.ResetPath();
            m_MeshAgent.velocity = Vector3.zero;
        }
    }

    void ResumeMovement()
    {
        if (m_MeshAgent.isOnNavMesh && m_MeshAgent.enabled && ObjectToMoveTo != null)        
            m_MeshAgent.SetDestination(ObjectToMoveTo.transform.position);
    }
    



    /// основной метод, отвечающий за взаимодействие нпц, отвечает за игру с обьектом
    void StartPlaying(GameObject obj)
    {
        if (obj.GetComponent<AI>() != null) // if obj is ai then play with ai together
        {
            isHappy = true;

            StopNavMesh();

            obj.GetComponent<AI>().StopNavMesh();

            // Colliders and agents are switched off for both visitors so that no trigger starts a
            // new meeting and no path moves them while they play.
            GetComponent<BoxCollider>().enabled = false;
            obj.GetComponent<BoxCollider>().enabled = false;
            m_MeshAgent.enabled = false;
            obj.GetComponent<AI>().m_MeshAgent.enabled = false;
            

            obj.transform.LookAt(transform.position);
            this.transform.LookAt(obj.transform.position);

            obj.GetComponent<AI>().AI_Aniamtor.Play("Play");
            AI_Aniamtor.Play("Play");

            CancelInvoke("HideEmotion");
            m_EmotionRenderer.color = Color.white;
            m_EmotionRenderer.sprite = PlaySprite;
            AI_EmotionAnimator.Play("Play");

            obj.GetComponent<AI>().CancelInvoke("HideEmotion");
            obj.GetComponent<AI>().m_EmotionRenderer.color = Color.white;
            obj.GetComponent<AI>().m_EmotionRenderer.sprite = obj.GetComponent<AI>().PlaySprite;
            obj.GetComponent<AI>().AI_EmotionAnimator.Play("Play");
            
            
        }
        else // play with simple object on the park (for example something funny)
        {
            ParkObject _ParkObj = obj.GetComponent<ParkObject>();

            StopNavMesh();
            m_MeshAgent.enabled = false;
            transform.GetComponent<BoxCollider>().enabled = false;

            AI_Aniamtor.Play(_ParkObj.m_ObjectName);

            // Seats are filled from the end of m_PositionForHuman: SeatIndex 0 takes the last
            // position.
            transform.parent = _ParkObj.m_PositionForHuman[_ParkObj.m_PositionForHuman.Count-1 - SeatIndex].transform;
            transform.position = _ParkObj.m_PositionForHuman[_ParkObj.m_PositionForHuman.Count - 1 - SeatIndex].transform.position;
            transform.rotation = _ParkObj.m_PositionForHuman[_ParkObj.m_PositionForHuman.Count - 1 - SeatIndex].transform.rotation;
            _ParkObj.PlayOwnAnimation();
        }
    }

    /// используется для начала драки в один клик
    void StartFighting(GameObject HumanAI)
    {
        StopNavMesh();

        HumanAI.GetComponent<AI>().StopNavMesh();

        GetComponent<BoxCollider>().enabled = false;
        HumanAI.GetComponent<BoxCollider>().enabled = false;
        m_MeshAgent.enabled = false;
        HumanAI.GetComponent<AI>().m_MeshAgent.enabled = false;


        HumanAI.transform.LookAt(transform.position);
        this.transform.LookAt(HumanAI.transform.position);

        HumanAI.GetComponent<AI>().AI_Aniamtor.Play("Fight");
        AI_Aniamtor.Play("Fight");

        CancelInvoke("HideEmotion");
        m_EmotionRenderer.sprite = FightSprite;
        AI_EmotionAnimator.Play("Fight");

        HumanAI.GetComponent<AI>().CancelInvoke("HideEmotion");
        HumanAI.GetComponent<AI>().m_EmotionRenderer.sprite = HumanAI.GetComponent<AI>().FightSprite;
        HumanAI.GetComponent<AI>().AI_EmotionAnimator.Play("Fight");

        // Once fighting, each visitor loses DefAngryDelta mood every 3 seconds, starting at once,
        // until ResetToDefault cancels it.
        InvokeRepeating("StartGettingAngryWhenFighting", 0, 3);
        HumanAI.GetComponent<AI>().InvokeRepeating("StartGettingAngryWhenFighting", 0, 3);
    }

    /// за́дало - злых эмоций
    void StartGettingAngryWhenFighting()
    {
        Mood = DefAngryDelta;
        UpdateMood();
    }

    /// если нпц решил не ходить в зону из-за отношений к обьектам, он покажет негативную эмоцию 
    IEnumerator ShowHatedObjectInZone(string HatedObjName)
    {
        m_EmotionRenderer.color = Color.red;
        m_EmotionRenderer.sprite = ObjectIcons.Find(w => w.name == HatedObjName);
        AI_EmotionAnimator.Play("Show");
        EmotionPopUpSound();
        Mood = DefAngryDelta;
        UpdateMood();
        yield return new WaitForSeconds(2f);
        // The hated icon is hidden one second after the two-second wait; after that the visitor
        // moves to the next interest.
        Invoke("HideEmotion", 1f);
        MoveToNextInterestParkObject(m_InterestParkObjects[m_DestinationIndex].GetComponent<ParkObject>().m_Slot.GetComponent<Slot>().m_Zone.transform.GetChild(1).gameObject);
    }

    /// показывает негативные и позитивные градации настроения посредствам нарастания выброса частиц
    public void UpdateMood()
    {
        // Zero mood changes nothing: no particles and no change to the happiness level.
        if (Mood == 0)
            return;

        // Picks a column of the particle texture in steps of 0.05: positive mood m uses offset
        // 0.05*(m-1), negative uses 0.45+0.05*|m|. Example: mood 3 gives 0.10, mood -2 gives 0.55.
        if (Mood > 0)
            Mood_PS.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2((0.05f * Mathf.Abs(Mood)) - 0.05f, 0));

        else if (Mood < 0)
            Mood_PS.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2((0.05f * Mathf.Abs(Mood)) + 0.45f, 0));

        Mood_PS.GetComponent<ParticleSystem>().Play();
        Game_Props.m_GameLogic.m_GUIController.UpdateHappinessLevel(Mood, Game_Props.m_GameLogic.LevelCompleteHappiness, Game_Props.m_GameLogic.LevelLoseHappiness);
    }


    /// показ негативной эмоции
    void StartGettingAngry()
    {
        // At the last bad emotion the index stays put and the icon is not hidden, so the angriest
        // face remains shown and each tick keeps lowering mood.
        if (m_BadMoodIconIndx >= BadEmotion.Length-1)
        {
            m_EmotionRenderer.color = BadEmotionColor[m_BadMoodIconIndx];
            m_EmotionRenderer.sprite = BadEmotion[m_BadMoodIconIndx];
            AI_EmotionAnimator.Play("Show");
            EmotionPopUpSound();
            Mood = DefAngryDelta;
            UpdateMood();
            return;
        }
        Mood = DefAngryDelta;
        UpdateMood();
        m_EmotionRenderer.color = BadEmotionColor[m_BadMoodIconIndx];
        m_EmotionRenderer.sprite = BadEmotion[m_BadMoodIconIndx];
        AI_EmotionAnimator.Play("Show");
        EmotionPopUpSound();
        m_BadMoodIconIndx++;
        Invoke("HideEmotion", 1f);  
    }

    void HideEmotion()
    {
        AI_EmotionAnimator.Play("Hide");
    }
    /// отвечает за звуки эмоциональных вспрышек
    void EmotionPopUpSound()
    {
        if (Game_Props.m_IsGameOver)
            return;
        GetComponent<AudioSource>().clip = Game_Props.m_GameLogic.m_SoundManager.m_EmotionPopUpSound[Random.Range(0, Game_Props.m_GameLogic.m_SoundManager.m_EmotionPopUpSound.Length)];
        GetComponent<AudioSource>().Play();
    }
}

/*
 * Moves a passenger toward the nearest "Point"-tagged gate on a NavMeshAgent, and scores it as it
 * boards. It only walks while Train.Instance.speed is below 1, Control.control.doorb is set and
 * the train is not full. When the train fills, the passenger walks back to where it spawned and
 * halts there. In every other case it plays the stop animation and its agent is switched off.
 * Start caches the spawn point and the gates, FixedUpdate steers each physics step, and
 * OnTriggerEnter counts the passenger and hides it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class AI : MonoBehaviour
{
  
    public GameObject ragdoll;
    private GameObject[] possibleNodes;
    public GameObject curNode;
    public int stateAnim;
    private GameObject tempNode;
    private Transform trTrain4;
    private GameObject preNode;
    private GameObject newNode;
    public bool doesActions = false;
    public bool dontBackTrack = false;
    public GameObject exitObj;
    public GameObject[] exitObjmass;
    public Exit exit1;
    bool exit = false;
    public NavMeshAgent agent;
    Animator animator;
    Animation anim;
    public bool bomj;
    public float speed = 0.04f;
    public float damping = 6;
    public bool doesAnimations = true;
    /// <summary>
    /// Spawn position recorded in Start; the walk-back target once the train is full.
    /// </summary>
    Vector3 startPoint;
    private Vector3 tempPos;
    private Transform myTr;
    float distMoveToS = 40f, randomDistCur;
    float[] randDistNode = new float[] { 0.2f, 0.4f, 0.8f, 0.6f };

    void Start()
    {
        startPoint = transform.position;
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        // Only gates active when Start runs are collected, so the nearest-gate lookups later
        // choose from this fixed set.
        exitObjmass = GameObject.FindGameObjectsWithTag("Point"); // Массив из ворот
        exitObj = Control.control.closedbot(exitObjmass, gameObject); // Ворота который ближе


    }
    public void DeActivate()
    {
        gameObject.SetActive(false);
    }

    public void FixedUpdate()
    {
        if (Train.Instance.speed < 1) { // Если поезд едет или стоит
            if (Control.control.doorb) { // Если двери открыты

                if (Train.Instance.Capacity > Train.Instance.CurrCapacity)
                {// Если в поезде есть место

                    // The agent is re-enabled and given the nearest gate only on the step after it
                    // was off, so the destination is not reset on every step.
                    if (!agent.enabled)
                    {
                        agent.enabled = true;
                        animator.enabled = true;
                        exitObj = Control.control.closedbot(exitObjmass, gameObject); // Ворота который ближе
                        agent.SetDestination(exitObj.transform.position);     // идти в ближайшие ворота
                    }
                    // Cross-fading only when "switch" is not already 1 starts Move once, at a
                    // random normalized time, so walkers are out of step; repeating it each step
                    // would keep restarting the clip.
                    if (animator.GetInteger("switch") != 1)
                    {
                        animator.CrossFadeInFixedTime("Move", 0.1f, 0, UnityEngine.Random.value);
                    }

                        animator.SetInteger("switch", 1);    // ходьба
                    agent.speed = 0.1f;
                    animator.speed = 1f;
                   
                }
                else
                {
                    // A full train with the agent already off leaves the passenger idle, since
                    // SetDestination needs an enabled agent.
                    if (!agent.enabled)
                        return;
                    agent.SetDestination(startPoint);
                    if (agent.remainingDistance < 0.1f)
                    {
                        animator.SetInteger("switch", 0); // остановка
                        // The agent is turned off only on a step whose frame count leaves
                        // remainder 1 when divided by 20, such as frame 21 or 41. It can therefore
                        // keep running for up to about 20 frames after stopping.
                        if (Time.frameCount % 20 == 1){
                            if (agent.enabled)
                                agent.enabled = false;
                        }
                    }
                }// место в поезде закончилось

            }// двери закрыты
            else
            {
               
                animator.SetInteger("switch", 0); // остановка
                if (Time.frameCount % 20 == 1)
                {
                    if (agent.enabled)
                        agent.enabled = false;
                }

            }// закрытые двери
        }// поезд едет
        else {


            animator.SetInteger("switch", 0); // остановка
                if (Time.frameCount % 20 == 1)
                {
                    if (agent.enabled)
                        agent.enabled = false;
                }
            
        }
    }

    /// <summary>
    /// Reaching a gate trigger adds 20 score and one passenger only while capacity remains. The
    /// passenger is deactivated either way, so a full train still removes it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Point")
        {
            if (Train.Instance.CurrCapacity < Train.Instance.Capacity) {
                Control.AddScore(20);
                Control.ChangeCapacity(1);
            }
            DeActivate();

        }
    }

}

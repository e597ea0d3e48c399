/*
 * Walks a NavMesh agent through the waypoints in order, choosing the next one only once it is
 * within 1 unit of the current target and three seconds have passed. While the static isCircle is
 * false, it chases the player at twice the patrol speed instead. A Player-tagged trigger contact
 * calls Death. Both flags are static, so all sharks share them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SharkAI : MonoBehaviour
{
    [SerializeField] private MenuScript deathPlayer;
    [SerializeField] public GameObject _player;
    private NavMeshAgent agent;
    [SerializeField] public Transform[] points;
    private int destPoint = 0;
    public static bool isCircle;
    public static bool isPatrol;
    void Start()
    {
        isCircle = true;
        agent = GetComponent<NavMeshAgent>();
        Patrolling();  
    }

    void Update()
    {
        if(isCircle)
        {
            if(agent.remainingDistance < 1f && isPatrol == true)
                Patrolling();
        }
        else
            Chasing();
    }
    public void Patrolling(){
        agent.angularSpeed = 60f;
        agent.speed = 1.5f;
        // The increment happens before use, so with 4 points the targets run 1, 2, 3, 0, 1.
        if(destPoint == points.Length-1)
            destPoint = 0;
        else
            destPoint++;
        Debug.Log(destPoint);
        agent.destination = points[destPoint].position;
        isPatrol = false;
        StartCoroutine(TimeToPatrol());
    }
    private void Chasing(){
        Debug.Log(agent.hasPath);
        agent.SetDestination(new Vector3(_player.transform.position.x, transform.position.y, _player.transform.position.z));
        agent.angularSpeed = 120f;
        agent.speed = 3f;
    }

    IEnumerator TimeToPatrol(){
        yield return new WaitForSeconds(3);
        isPatrol = true;
    }
    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")){
            deathPlayer.Death();
        }
    }
}

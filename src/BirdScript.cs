/*
 * Moves a group of birds that share one parent across the x-z plane. In Start, each bird lists its
 * siblings, and every bird except the first BirdScript the parent returns takes that first bird as
 * its leader. Each frame a follower flees the first sibling closer than MIN_DIST, or else seeks
 * the leader. The leader picks a random target near the parent every five seconds. Both paths call
 * seekTarget, which goes through moveDir to nudge curVel.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdScript : MonoBehaviour {

    private GameObject leader;
    private List<GameObject> all_other_birds = new List<GameObject>();

    /// <summary>
    /// Per-frame displacement, with x mapped to x and y mapped to z; it is added to position
    /// without scaling by deltaTime.
    /// </summary>
    public Vector2 curVel;

    private float time_from_last_update= 0;

    // Use this for initialization
    void Start () {
        var groupMembers= transform.parent.GetComponentsInChildren<BirdScript>();

        // Set follower array
        foreach (var groupMember in groupMembers) {
            if (groupMember.GetInstanceID() != GetInstanceID()){
                all_other_birds.Add(groupMember.gameObject);
            }
        }

        // Set leaders
        if (groupMembers[0].GetInstanceID() == GetInstanceID()) {
            leader= null; 
        } else {
            leader= groupMembers[0].gameObject;
        }

    }

    private static float maxVelMag= 0.3f;
    private static float maxAccPerSec= 0.2f;

    public static float MIN_DIST= 3f;
    public static float MAX_RAND_DIST= 10f;

    // Update is called once per frame
    void Update () {
        Vector2 pos= new Vector2(transform.position.x,transform.position.z);
        time_from_last_update += Time.deltaTime;

        if (leader != null) {
            foreach (var other in all_other_birds) {
                var diff_to_other= other.transform.position - transform.position;
                if (diff_to_other.magnitude < MIN_DIST) {
                    // Seeks the point mirrored away from the near bird: at pos (0,0) with the
                    // other bird's offset (1,0,2), the target is (-1,-2). Returning here skips the
                    // LookAt, so the bird keeps its old facing.
                    curVel= seekTarget(pos + new Vector2(-diff_to_other.x, -diff_to_other.z));
                    transform.position += new Vector3(curVel.x, 0, curVel.y);
                    return;
                
                }
            }
            Debug.Log("Searching for leader");
            Vector2 leaderPos= new Vector2(leader.transform.position.x, leader.transform.position.z);
            curVel = seekTarget(leaderPos);
        } else {
            // Every five seconds, the leader heads for a random point within MAX_RAND_DIST of the
            // parent on x and z.
            if (time_from_last_update > 5) {
                time_from_last_update= 0;
                Vector2 parentP= new Vector2(transform.parent.position.x, transform.parent.position.z);
                // The leader gets only one acceleration step per five seconds and drifts at that
                // curVel in between.
                curVel= seekTarget(parentP + new Vector2(Random.Range(-MAX_RAND_DIST,MAX_RAND_DIST), Random.Range(-MAX_RAND_DIST,MAX_RAND_DIST)));
            }
        }
        transform.LookAt(transform.position + new Vector3(curVel.x, 0.15f, curVel.y));
        transform.position += new Vector3(curVel.x, 0, curVel.y);
    }

    Vector2 seekTarget (Vector2 target) {

        Vector2 pos= new Vector2(transform.position.x, transform.position.z);
        var dir= (target - pos);
        return moveDir(dir);

    }

    Vector2 moveDir(Vector2 dir) {
        var dir_normalized= dir.normalized;
        // Velocity change per call: with deltaTime 0.02 it is 0.004, so reaching the 0.3 cap from
        // rest takes 75 calls.
        float deltaMoveMag= Time.deltaTime*maxAccPerSec;

        var newVel= curVel + dir_normalized*deltaMoveMag;
        if (newVel.magnitude > maxVelMag) {
            newVel= newVel.normalized*maxVelMag;
        }
        return newVel;
    }


}

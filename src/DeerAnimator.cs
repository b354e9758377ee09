/*
 * Drives a deer's Animator through a loop of randomly picked behaviours and moves it forward while
 * a moving behaviour is active. Start gathers tagged waypoint children and sets a first animation.
 * Update then alternates two coroutines through three shared flags: objectin_idle_mode and
 * Idle_Played gate when a new pick may start, and Walk_Anim_Played decides whether the transform
 * advances each frame. Every pick goes through DeerAnimatorUpdater, and waits are measured in
 * lengths of the clip playing on Animator layer 0 when each wait begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeerAnimator : MonoBehaviour
{
   /// <summary>
   /// Must be assigned in the Inspector; all parameter writes go to it and all waits read its
   /// base-layer clip info.
   /// </summary>
   public Animator deer;
    private Vector3 moveDirection;
    private float fallvelocity;
    /// <summary>
    /// While false, the next Update sets it true and starts the walk timer; the Walking branch
    /// clears it to ask for that timer.
    /// </summary>
    public bool objectin_idle_mode;
    /// <summary>
    /// Gate for picking: while true no new pick starts, and coroutines clear it when their wait
    /// ends to allow the next one.
    /// </summary>
    public bool Idle_Played;
    public bool Walk_Anim_Played;
    public bool isGrounded;
    CharacterController characterController;
    ////walking random destination////
    public List<Transform> MDEER_WALK_AREA;
    public GameObject Parent_to_childs_destination;
    ////walking random destination////
    public AnimationClip[] ObjectAnimtions;
    ////Animation Data only to play one animation////
    public string[] AnimationNames = { "Walking", "Jumping", "Trotting", "Galloping", "Eating", "Lay", "Up", "Attack", "Died" };
    float GravityMult = 1;
    /// <summary>
    /// Units per second for the forward step in Update; picks overwrite it with 5.5 for jump-type
    /// names and 3.5 for Walking.
    /// </summary>
    float Speed = 2.2f;
    private float rotationSpeed = 10.22f;
    float DistanceToGround = .1f;

    /// <summary>
    /// Scans only direct children, not deeper descendants, and appends matches, so a second call
    /// would add duplicates.
    /// </summary>
    private void SetDeerRandomDestination()
    {
        foreach (Transform destination in Parent_to_childs_destination.transform)
        {
            if (destination.tag == "MDEER_WALK_AREA")
            {
                MDEER_WALK_AREA.Add(destination.transform);
            }
        }
    }

    void Start()
    {
        // The scene needs an object with exactly this name; if Find returns null, reading its
        // transform in SetDeerRandomDestination throws.
        Parent_to_childs_destination = GameObject.Find("Run away Destination");
        SetDeerRandomDestination();
        characterController = GetComponent<CharacterController>();
        // Integer Range excludes the upper bound, so Range(0, 8) gives indices 0 to 7 and "Died"
        // is never the starting animation.
        string animName = AnimationNames[UnityEngine.Random.Range(0, AnimationNames.Length - 1)];
        // Both branches play the name; only moving names also set Walk_Anim_Played. With
        // Idle_Played left false, this pick lasts one frame: the second Update clears
        // Walk_Anim_Played and makes a new pick.
        if (animName == "Walking" || animName == "Jumping" || animName == "Trotting" || animName == "Galloping")
        {
            Walk_Anim_Played = true;
            DeerAnimatorUpdater(animName, true, false);
        }
        else
        {
            DeerAnimatorUpdater(animName, true, false);
        }
    }
    void Update()
    {
        if (!isGrounded)
        {
            fallvelocity -= 90 * GravityMult * Time.deltaTime;
        }
        // A false idle flag starts the walk timer; otherwise a false Idle_Played triggers one
        // pick, and setting it true right after stops later frames from starting more until a
        // coroutine clears it.
        if (!objectin_idle_mode)
        {
            objectin_idle_mode = true;
            StartCoroutine(WaitforWalkAnimation_Time());
        }
        else
        {
            if (!Idle_Played)
            {
                Walk_Anim_Played = false;
                StartCoroutine(WaitforIdle_animation());
            }
            Idle_Played = true;
        }
        if (Walk_Anim_Played)
        {
            // Writes the Transform directly, so the CharacterController gives no collision
            // handling for this motion.
            transform.position += transform.forward * Speed * Time.deltaTime;
        }
    }


    /// <summary>
    /// Turns forward motion on, then after seven lengths of the current clip clears Idle_Played so
    /// Update makes the next pick; with a 1.2 s clip the deer advances for 8.4 s. Each run clears
    /// the gate when it ends, even if a newer pick is running.
    /// </summary>
    IEnumerator WaitforWalkAnimation_Time()
    {
        Walk_Anim_Played = true;
        yield return new WaitForSeconds(deer.GetCurrentAnimatorClipInfo(0)[0].clip.length * 7);
        objectin_idle_mode = true;
        Idle_Played = false;
    }
    IEnumerator WaitforIdle_animation()
    {
        // Draws from all nine names, so Died can come up here; it takes the resting branch and
        // another pick follows one clip later.
        string animName = AnimationNames[UnityEngine.Random.Range(0, AnimationNames.Length)];
        DeerAnimatorUpdater(animName, true, false);
        // Jump-type names move at 5.5 for two clip lengths, Walking turns toward a waypoint and
        // hands off to the walk timer, and every other name stands still for one clip.
        if (animName == "Walking" || animName == "Jumping" || animName == "Trotting" || animName == "Galloping")
        {
            if (animName == "Jumping" || animName == "Trotting" || animName == "Galloping")
            {
                Walk_Anim_Played = true;
                Speed = 5.5f;
                yield return new WaitForSeconds(deer.GetCurrentAnimatorClipInfo(0)[0].clip.length * 2);
                objectin_idle_mode = true;
                Idle_Played = false;
            }
            else
            {
                Speed = 3.5f;
                // Integer Range excludes the count, so every index can come up; an empty list
                // gives 0 and the indexing throws.
                int random = UnityEngine.Random.Range(0, MDEER_WALK_AREA.Count);
                // LookRotation uses the full offset, so a waypoint above or below the deer pitches
                // it as well as turning it.
                transform.rotation = Quaternion.LookRotation(MDEER_WALK_AREA[random].position - transform.position);
                Debug.LogWarning("Change Direction " + transform.rotation);
                yield return new WaitForSeconds(deer.GetCurrentAnimatorClipInfo(0)[0].clip.length);
                // The deer stands still for this clip, because Update cleared Walk_Anim_Played.
                // Clearing this flag then makes Update start the walk timer, which moves it for
                // seven clip lengths at 3.5.
                objectin_idle_mode = false;
            }
        }
        else
        {
            // Resting names hold for one clip, then allow the next pick.
            yield return new WaitForSeconds(deer.GetCurrentAnimatorClipInfo(0)[0].clip.length);
            Idle_Played = false;
        }
    }
    /// <summary>
    /// Sets the named bool to SetTrue and the other nine to OtherAnimSetFalse; every caller here
    /// passes true and false, so exactly one bool ends up true.
    /// </summary>
    private void DeerAnimatorUpdater(string AnimNameToPlay, bool SetTrue, bool OtherAnimSetFalse)
    {
        // Logs every pick at error level, so each animation change appears as an error in the
        // console.
        Debug.LogError(AnimNameToPlay + "\n is set true for play");
        switch (AnimNameToPlay)
        {
            case "Walking":
                deer.SetBool("Walking", SetTrue);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            // No entry in AnimationNames is "Backward", so random picks never reach this case.
            case "Backward":
                deer.SetBool("Backward", SetTrue);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Trotting":
                deer.SetBool("Trotting", SetTrue);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Galloping":
                deer.SetBool("Galloping", SetTrue);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Eating":
                deer.SetBool("Eating", SetTrue);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Lay":
                deer.SetBool("Lay", SetTrue);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Up":
                deer.SetBool("Up", SetTrue);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Attack":
                deer.SetBool("Attack", SetTrue);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            case "Jumping":
                deer.SetBool("Jumping", SetTrue);
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                break;
            // Died is written twice; the SetTrue write must stay last to override the false
            // written just before it.
            case "Died":
                deer.SetBool("Attack", OtherAnimSetFalse);
                deer.SetBool("Up", OtherAnimSetFalse);
                deer.SetBool("Lay", OtherAnimSetFalse);
                deer.SetBool("Galloping", OtherAnimSetFalse);
                deer.SetBool("Walking", OtherAnimSetFalse);
                deer.SetBool("Backward", OtherAnimSetFalse);
                deer.SetBool("Trotting", OtherAnimSetFalse);
                deer.SetBool("Eating", OtherAnimSetFalse);
                deer.SetBool("Died", OtherAnimSetFalse);
                deer.SetBool("Jumping", OtherAnimSetFalse);
                deer.SetBool("Died", SetTrue);
                break;
            // Unknown names only log and leave every Animator bool as it was.
            default:
                Debug.Log(AnimNameToPlay + "xxxxxx Not Avilable for Play");
                break;
        }
    }
}

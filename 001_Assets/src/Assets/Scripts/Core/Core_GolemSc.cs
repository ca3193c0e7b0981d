/*
 * Moves a golem that trails the character controller. It appears and runs while the controller
 * reports SlipStatus and is hidden otherwise. Each frame it eases a follow distance, builds a
 * target point at that distance along the character's negative local X, raised by JumpAnim during
 * a jump, and eases toward it. Anim_Jump and Anim_Kill are coroutines for its animations, and
 * ResMove snaps it to the resting distance.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Core_GolemSc : MonoBehaviour
{
    private Core_CharacterControllerSc CC;
    private Transform CT;
    private float ActiveDistance;
    public bool Turn;
    public AnimationCurve JumpAnim;
    private float JumpTimer;
    private bool Active;
    private Renderer Myrender;
    private Animation MyAnimator;

    public virtual void Start()
    {
        CT = GameObject.Find("CharacterController").transform;
        CC = (Core_CharacterControllerSc)CT.GetComponent(typeof(Core_CharacterControllerSc));
        Myrender = GameObject.Find("GolemMesh").renderer;
        MyAnimator = transform.GetChild(0).animation;
    }

    public virtual void Update()
    {
        if (CC.SlipStatus) Active = true; else Active = false;
        if (CC.NextCorner && !(CC.DistanceToTurn >= 1.5f)) Turn = true; else Turn = false;
        // It hides once the distance passes 0.75, near the 0.8 resting value, or at once when no
        // session is running. On becoming active it reappears and plays "Run".
        if ((!Active && Myrender.enabled && ActiveDistance > 0.75f) || !GameInfo.SessionInProgress) Myrender.enabled = false; else if (Active && !Myrender.enabled) { Myrender.enabled = true; MyAnimator.Play("Run"); }
        // Target distances: 0.8 when inactive or when a corner is less than 1.5 away, 0.1 when the
        // character is dead, otherwise 0.3; each is approached at a rate of deltaTime times 3.
        if (!Active) ActiveDistance = Mathf.Lerp(ActiveDistance, 0.8f, Time.deltaTime * 3); else if (Turn) ActiveDistance = Mathf.Lerp(ActiveDistance, 0.8f, Time.deltaTime * 3);else if (CC.Dead) ActiveDistance = Mathf.Lerp(ActiveDistance, 0.1f, Time.deltaTime * 3);else ActiveDistance = Mathf.Lerp(ActiveDistance, 0.3f, Time.deltaTime * 3);
        Vector3 trgPos;
        trgPos = default(Vector3);
        // The height comes from JumpAnim while the time since JumpTimer is below the curve's
        // length; after that the height is 0.
        if (!(JumpAnim.length <= Time.time - JumpTimer)) trgPos = CT.TransformPoint(new Vector3(-ActiveDistance, JumpAnim.Evaluate(Time.time - JumpTimer), 0)); else trgPos = CT.TransformPoint(new Vector3(-ActiveDistance, 0, 0));
        float newX = Mathf.Lerp(transform.position.x, trgPos.x, Time.deltaTime * 12);
        Vector3 pos = transform.position;
        pos.x = newX;
        transform.position = pos;
        float newZ = Mathf.Lerp(transform.position.z, trgPos.z, Time.deltaTime * 12);
        pos = transform.position;
        pos.z = newZ;
        transform.position = pos;
        // Height eases at 25 against 12 for X and Z, so the jump curve is followed closely.
        float newY = Mathf.Lerp(transform.position.y, trgPos.y, Time.deltaTime * 25);
        pos = transform.position;
        pos.y = newY;
        transform.position = pos;
        transform.eulerAngles = CT.eulerAngles;
    }

    public virtual void ResMove()
    {
        Vector3 trgPos;
        trgPos = default(Vector3);
        // 0.8 matches the resting distance used in Update.
        trgPos = CT.TransformPoint(new Vector3(-0.8f, 0, 0));
        transform.position = trgPos;
    }

    public virtual IEnumerator Anim_Kill()
    {
        MyAnimator.CrossFadeQueued("killing", 0.25f, QueueMode.PlayNow);
        // Switches to Idle after 90% of the killing clip, so the two animations crossfade before
        // the clip ends.
        yield return new WaitForSeconds(MyAnimator["killing"].length * 0.9f);
        MyAnimator.CrossFadeQueued("Idle", 0.25f, QueueMode.PlayNow);
    }

    public virtual IEnumerator Anim_Jump()
    {
        // After a 0.2 s delay, the jump clip is blended in and JumpTimer restarts the JumpAnim
        // height curve in Update.
        yield return new WaitForSeconds(0.2f);
        MyAnimator.Blend("Jump", 1.0f);
        JumpTimer = Time.time;
    }


}
